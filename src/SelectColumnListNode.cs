/*
 * Parses a comma-separated list of at least one select sublist into selectSublist.
 */
using System.Collections.Generic;

namespace Generator
{
    class SelectColumnListNode : INode
    {
        private List<SelectSublistNode> selectSublist;


        public void Parse(SqlParseContext context)
        {
            this.selectSublist = new List<SelectSublistNode>();

            SelectSublistNode node = new SelectSublistNode();
            node.Parse(context);
            this.selectSublist.Add(node);

            // Each COMMA must be followed by another sublist, and the first token that is not a
            // COMMA ends the list unconsumed.
            while (context.Match("COMMA"))
            {
                context.SkipToken("COMMA");

                node = new SelectSublistNode();
                node.Parse(context);
                this.selectSublist.Add(node);
            }
        }
    }
}
