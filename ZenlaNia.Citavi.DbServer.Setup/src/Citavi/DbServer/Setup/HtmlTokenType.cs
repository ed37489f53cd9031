/*
 * Kinds of token a markup tokenizer emits, from tag delimiters to end of input.
 */
namespace ZenlaNia.Citavi.DbServer.Setup
{
  internal enum HtmlTokenType
  {
    OpeningTagStart,
    ClosingTagStart,
    TagEnd,
    EmptyTagEnd,
    EqualSign,
    Name,
    Atom,
    Text,
    Comment,
    EOF
  }
}
