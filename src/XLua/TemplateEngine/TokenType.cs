/*
 * Kinds of template token: code blocks, evaluated expressions and raw text.
 */
namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code, // <% ... %>
        Eval, // <%= ... %>
        Text  // raw text
    }
}
