/*
 * Composes a collection under HeaderText into one of three outputs: text in a chosen format, an
 * Aspose.Words Document, or a file saved in a CompositionFileFormat. ComposeDocument is hidden
 * from editor completion lists.
 */
using Aspose.Words;
using System;
using System.Collections;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Composition
{
   public interface IComposer
   {
      /// <summary>
      /// The name of the collected type
      /// </summary>
      string CollectedTypeName { get; }
      IEnumerable Collection { get; set; }
      string HeaderText { get; set; }
      string Compose(TextFormat format);
      [EditorBrowsable(EditorBrowsableState.Never)]
      Document ComposeDocument();
      void Save(String filePath, CompositionFileFormat compositionFormat);
   }
}
