/*
 * Consumes SELECT and an optional DISTINCT or ALL quantifier, then throws, so every call ends in
 * an Exception after those tokens are consumed.
 */
using System;

namespace Generator
{
    class QuerySpecificationNode : INode
    {
        private SetQuantifierNode setQuantifierNode;

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("SELECT");

            if (context.Match("DISTINCT") || context.Match("ALL"))
            {
                this.setQuantifierNode = new SetQuantifierNode();
                this.setQuantifierNode.Parse(context);
            }

            throw new Exception("The method or operation is not implemented.");
        }
    }

}
