/*
 * Consumes EXISTS, OPEN and CLOSE in that order, accepting no tokens between the parentheses.
 */
namespace Generator
{
    class ExistsExpressionNode : INode
    {
        public void Parse(SqlParseContext context)
        {
            context.SkipToken("EXISTS");
            context.SkipToken("OPEN");

            context.SkipToken("CLOSE");
        }
    }
}
