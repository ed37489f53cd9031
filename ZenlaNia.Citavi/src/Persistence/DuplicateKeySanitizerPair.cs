/*
 * Pairs a character to be replaced with its replacement character.
 */
namespace ZenlaNia.Citavi.Persistence;

public class DuplicateKeySanitizerPair
{
  public char OldChar { get; set; }

  public char NewChar { get; set; }
}
