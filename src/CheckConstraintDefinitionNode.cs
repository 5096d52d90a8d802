/*
 * Parses CHECK ( expression ). Both keywords and the closing token are required, and the
 * expression between them is parsed as a ValueExpressionNode.
 */
namespace Generator
{
    class CheckConstraintDefinitionNode : INode
    {
        private ValueExpressionNode valueExpressionNode;

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("CHECK");
            context.SkipToken("OPEN");

            this.valueExpressionNode = new ValueExpressionNode();
            this.valueExpressionNode.Parse(context);
            
            context.SkipToken("CLOSE");
        }


    }
}
