/*
 * Builds descriptions from an ordered list of parts that render as plain text or HTML. Parts that
 * implement IRichDescriptionNode render themselves; these include nested descriptions and Hilite.
 * Any other object is written through ToString, and in the HTML form it is encoded first. Hilite
 * wraps its text in a span whose CSS class subclasses can change, as DirectoryHilite does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Privobex.Documentation
{
    /// <summary>
    /// A description made of text and highlighted parts, written as plain text or as HTML.
    /// </summary>
    [Serializable]
    public class RichDescription : IRichDescriptionNode
    {
        private readonly List<object> content = new List<object>();

        public RichDescription(params object[] content)
        {
            this.AppendContent(content);
        }

        public void AppendContent(params object[] content)
        {
            // A null params array adds nothing. Null items inside an array are kept and are later
            // written as empty text.
            if (content != null)
                this.content.AddRange(content);
        }

        public void WritePlainText(TextWriter writer)
        {
            foreach (var item in this.content)
            {
                if (item is IRichDescriptionNode node)
                    node.WritePlainText(writer);
                else
                    writer.Write(item?.ToString());
            }
        }
        public void WriteHtml(TextWriter writer)
        {
            foreach (var item in this.content)
            {
                // Node parts do their own HTML encoding. Every other object is encoded here, so a
                // value containing < or & appears as text rather than markup.
                if (item is IRichDescriptionNode node)
                    node.WriteHtml(writer);
                else
                    writer.Write(WebUtility.HtmlEncode(item?.ToString()));
            }
        }
        public override string ToString()
        {
            var writer = new StringWriter();
            this.WritePlainText(writer);
            return writer.ToString();
        }
    }

    /// <summary>
    /// A highlighted value in a rich description.
    /// </summary>
    [Serializable]
    public class Hilite : IRichDescriptionNode
    {
        public Hilite(string text)
        {
            // Null text becomes empty, so rendering and ToString never deal with null.
            this.Text = text ?? string.Empty;
        }

        public string Text { get; }
        protected virtual string CssClass => "hilite";

        public void WritePlainText(TextWriter writer) => writer.Write(this.Text);
        public void WriteHtml(TextWriter writer) => writer.Write("<span class=\"" + this.CssClass + "\">" + WebUtility.HtmlEncode(this.Text) + "</span>");
        public override string ToString() => this.Text;
    }

    /// <summary>
    /// A highlighted directory path in a rich description.
    /// </summary>
    [Serializable]
    public sealed class DirectoryHilite : Hilite
    {
        public DirectoryHilite(string path)
            : base(path)
        {
        }

        protected override string CssClass => "hilite directory";
    }

    /// <summary>
    /// The short (one line) and long descriptions of an operation.
    /// </summary>
    [Serializable]
    public sealed class ExtendedRichDescription
    {
        public ExtendedRichDescription(RichDescription shortDescription, RichDescription longDescription)
        {
            // A missing description becomes an empty one, so callers can render both parts without
            // null checks.
            this.ShortDescription = shortDescription ?? new RichDescription();
            this.LongDescription = longDescription ?? new RichDescription();
        }

        public RichDescription ShortDescription { get; }
        public RichDescription LongDescription { get; }
    }
}
