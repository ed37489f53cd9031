/*
 * Extension methods that remove script, noscript and iframe elements from a WinForms HtmlDocument
 * and that test, add or remove one name in an element's className attribute. Each class helper
 * splits the attribute on spaces into a set, so repeated names and extra spaces fall away. It then
 * tests or changes that set and, for add and remove, writes it back joined with a space separator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal static class HtmlDocumentUtility
	{
		internal static void RemoveAllScriptTags(this HtmlDocument document)
		{
			RemoveAllTagsByName(document, "script");
			RemoveAllTagsByName(document, "noscript");
		}
		internal static void RemoveAllIFrames(this HtmlDocument document)
		{
			RemoveAllTagsByName(document, "iframe");
		}
		internal static void RemoveAllTagsByName(this HtmlDocument document, string name)
		{
			// Null documents and empty tag names are ignored silently rather than throwing.
			if (document == null) return;
			if (string.IsNullOrEmpty(name)) return;

			var elements = document.GetElementsByTagName(name);
			if (elements == null || elements.Count == 0) return;

			foreach (var item in elements)
			{
				var element = item as HtmlElement;
				if (element != null)
				{
					// Setting OuterHtml to an empty string replaces the whole element, tag
					// included, rather than just emptying its content.
					element.OuterHtml = "";
				}
			}

		}
		internal static bool ContainsClass(this HtmlElement element, string className)
		{
			if (element == null) return false;
			else if (string.IsNullOrWhiteSpace(className)) return false;
			else
			{
				HashSet<string> classes = null;
				// WinForms reads the class list through the DOM property name "className", not the
				// markup name "class".
				var classNameAttributeValue = element.GetAttribute("className");
				if (!string.IsNullOrEmpty(classNameAttributeValue))
				{
					classes = new HashSet<string>(classNameAttributeValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				}
				else
				{
					classes = new HashSet<string>();
				}

				return classes.Contains(className);
			}
		}
		internal static void SetClass(this HtmlElement element, string className)
		{
			if (element == null) return;
			if (string.IsNullOrWhiteSpace(className)) return;

			HashSet<string> classes = null;
			var classNameAttributeValue = element.GetAttribute("className");
			if (!string.IsNullOrEmpty(classNameAttributeValue))
			{
				classes = new HashSet<string>(classNameAttributeValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			else
			{
				classes = new HashSet<string>();
			}

			// Adding a name that is already present changes nothing in the set, but the attribute
			// is still rewritten from it, so "a  a b" plus "a" comes back as two names.
			classes.Add(className);
			element.SetAttribute("className", System.StringUtility.Join(classes, " "));
		}
		internal static void RemoveClass(this HtmlElement element, string className)
		{
			if (element == null) return;
			if (string.IsNullOrWhiteSpace(className)) return;

			HashSet<string> classes = null;
			var classNameAttributeValue = element.GetAttribute("className");
			if (!string.IsNullOrEmpty(classNameAttributeValue))
			{
				classes = new HashSet<string>(classNameAttributeValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			}
			else
			{
				classes = new HashSet<string>();
			}
			// A name that is absent leaves the set unchanged; removing the last name writes back
			// an empty attribute.
			classes.Remove(className);
			element.SetAttribute("className", System.StringUtility.Join(classes, " "));
		}
	}
}
