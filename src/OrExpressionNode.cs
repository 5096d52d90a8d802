/*
 * Parses one or more AndExpressionNode operands separated by AND, in source order.
 * ValueExpressionNode joins these lists with OR, so AND groups more tightly.
 */
using System.Collections.Generic;

namespace Generator
{
    class OrExpressionNode : INode
    {
        private List<AndExpressionNode> expressions;

        public void Parse(SqlParseContext context)
        {
            this.expressions = new List<AndExpressionNode>();

            AndExpressionNode node = new AndExpressionNode();
            node.Parse(context);

            this.expressions.Add(node);

            // For a AND NOT b, two operands are stored, and the second has isNot set.
            while (context.Match("AND"))
            {
                context.SkipToken("AND");

                node = new AndExpressionNode();
                node.Parse(context);

                this.expressions.Add(node);
            }
        }
    }
}
