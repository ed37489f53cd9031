/*
 * Models a PDF's pages, paragraphs, content bytes, thumbnail, plain text and quotation metadata,
 * with a helper that fetches a page by its one-based number.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class PdfPage
    {
        int myTotalOffset;
        int myLength;
        int myWidth;
        int myHeight;

        public int TotalOffset { get { return myTotalOffset; } set { myTotalOffset = value; } }

        public int Length { get { return myLength; } set { myLength = value; } }

        /// <summary>
        /// End offset of the page: for TotalOffset 100 and Length 40 this is 140.
        /// </summary>
        public int TotalLength { get { return TotalOffset + Length ; } }

        public int Width { get { return myWidth; } set { myWidth = value; } }

        public int Height { get { return myHeight; } set { myHeight = value; } }

    }

    public class PdfDocument
    {

        public List<PdfPage> Pages { get; set; }
        public List<TextParagraph> Paragraphs { get; set; }

        public int Checksum { get; set; }

        public string Password { get; set; }

        public byte[] Content { get; set; }
        public byte[] Thumbnail { get; set; }
        public string PlainText { get; set; }

        public List<QuotationMetaData> QuotationMetaDatas { get; set; }

        /// <summary>
        /// Page numbers are one-based, so 1 maps to Pages[0]. Zero or a negative number returns
        /// null, and a number past the count throws from the list indexer.
        /// </summary>
        public PdfPage GetPage(int aPageNumber)
        {
            if (aPageNumber > 0)
                return Pages[aPageNumber - 1];

            return null;
        }

        public Guid LocationId { get; set; }
    }
}
