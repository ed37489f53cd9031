/*
 * Identifies Citavi placeholder content controls in a Word document by their tag, and gathers the
 * document's content controls from each range in its StoryRanges collection. Both tag checks use
 * the same test: a non-empty tag that starts with "CitaviPlaceholder#". ContentControlInfo only
 * holds an Id, a target type, a target id and a Range.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using System;

namespace ZenlaNia.Citavi.Citations
{
	public class ContentControlInfo
	{
		public string Id { get; set; }

		public ContentControlTargetType TargetType { get; set; }

		public System.Guid TargetId { get; set; }

		public Range Range { get; set; }
	}

	public static class ContentControlUtility
	{
		public static ContentControlTargetType GetCitaviEntityType(this ContentControl contentControl)
		{
			if (string.IsNullOrEmpty(contentControl.Tag)) return ContentControlTargetType.Undefined;

			if (contentControl.Tag.StartsWith("CitaviPlaceholder#")) return ContentControlTargetType.Placeholder;

			return ContentControlTargetType.Undefined;
		}

		public static bool IsCitaviPlaceholder(this ContentControl contentControl)
		{
			return !string.IsNullOrEmpty(contentControl.Tag) && contentControl.Tag.StartsWith("CitaviPlaceholder#");
		}

		public static List<ContentControl> GetAllContentControls(this Document document)
		{
			var contentControls = new List<ContentControl>();
			// The result lists controls in story-range order, and within each range in that
			// range's own ContentControls order.
			foreach (Range range in document.StoryRanges)
			{
				foreach (ContentControl contentControl in range.ContentControls)
				{
					contentControls.Add(contentControl);
				}
			}

			return contentControls;
		}
	}
}
