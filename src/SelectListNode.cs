/*
 * Consumes an ASTERISK if present; otherwise Parse leaves the current token untouched.
 */
namespace Generator
{
    class SelectListNode : INode
    {
        public void Parse(SqlParseContext context)
        {
            if (context.Match("ASTERISK"))
            {
                context.SkipToken("ASTERISK");
            }
        }
    }
}
