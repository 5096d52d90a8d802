/*
 * Handles only EXISTS predicates; for any other current token, Parse consumes nothing and
 * existsExpressionNode stays null.
 */
namespace Generator
{
    class PredicateNode : INode
    {
        private ExistsExpressionNode existsExpressionNode;

        public void Parse(SqlParseContext context)
        {
            if (context.Match("EXISTS"))
            {
                this.existsExpressionNode = new ExistsExpressionNode();
                this.existsExpressionNode.Parse(context);
            }
        }
    }
}
