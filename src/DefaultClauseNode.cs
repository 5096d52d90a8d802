/*
 * Parses DEFAULT followed by its option. The DEFAULT keyword is required, and DefaultOptionNode
 * parses the option as NULL or a literal.
 */
using System;

namespace Generator
{
    class DefaultClauseNode : INode
    {
        private DefaultOptionNode defaultOptionNode;

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("DEFAULT");

            // GENERATED is rejected with NotImplementedException before any option is read.
            if (context.Match("GENERATED"))
            {
                throw new NotImplementedException();
            }

            this.defaultOptionNode = new DefaultOptionNode();
            this.defaultOptionNode.Parse(context);
        }
    }
}
