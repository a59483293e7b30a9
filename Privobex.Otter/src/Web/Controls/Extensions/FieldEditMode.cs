/*
 * Editing style for an editor field: single line, multiline or password.
 */
namespace Privobex.Otter.Web.Controls.Extensions
{
    public enum FieldEditMode
    {
        Singleline,
        Multiline,
        Password,
    }
}
