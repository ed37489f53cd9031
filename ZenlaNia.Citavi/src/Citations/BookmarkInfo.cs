/*
 * Holds a bookmark's id, its target kind and target id, and the Word interop range it covers.
 */
using System;

namespace ZenlaNia.Citavi.Citations;

public class BookmarkInfo
{
  #region Properties

  public string Id { get; set; }

  public BookmarkTargetType TargetType { get; set; }

  public Guid TargetId { get; set; }

  public Microsoft.Office.Interop.Word.Range Range { get; set; }

  #endregion
}
