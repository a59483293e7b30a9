/*
 * Lets a description node write itself to a TextWriter as plain text or as HTML.
 */
using System.IO;

namespace Privobex.Documentation
{
    public interface IRichDescriptionNode
    {
        void WritePlainText(TextWriter writer);
        void WriteHtml(TextWriter writer);
    }
}
