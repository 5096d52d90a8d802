/*
 * Parses a default value: NULL is stored as the text NULL and consumed, and anything else is
 * parsed as a literal.
 */
namespace Generator
{
    class DefaultOptionNode : INode
    {
        private string value;

        private LiteralNode literalNode;

        public void Parse(SqlParseContext context)
        {
            // After Parse, exactly one of value and literalNode is set, and the other stays null.
            if (context.Match("NULL"))
            {
                this.value = "NULL";
                context.SkipToken("NULL");
            }
            else
            {
                // its a literal
                this.literalNode = new LiteralNode();
                this.literalNode.Parse(context);
            }
        }

    }

}
