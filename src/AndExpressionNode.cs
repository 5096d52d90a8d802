/*
 * Parses one operand of an AND-separated sequence. It takes an optional leading NOT, which is
 * consumed and recorded in isNot, followed by a search condition that may end in IS [NOT] NULL.
 */
namespace Generator
{
    class AndExpressionNode : INode
    {
        private IsSearchConditionNode isSearchConditionNode;
        private bool isNot;

        public void Parse(SqlParseContext context)
        {
            if(context.Match("NOT"))
            {
                this.isNot = true;
                context.SkipToken("NOT");
            }

            this.isSearchConditionNode = new IsSearchConditionNode();
            this.isSearchConditionNode.Parse(context);
        }
    }
}
