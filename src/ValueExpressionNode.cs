/*
 * Parses one or more OrExpressionNode operands separated by OR, each holding an AND-joined
 * sequence; a OR b AND c becomes two operands, [a] and [b, c].
 */
using System.Collections.Generic;

namespace Generator
{
    class ValueExpressionNode : INode
    {
        List<OrExpressionNode> expressions;

        public void Parse(SqlParseContext context)
        {
            this.expressions = new List<OrExpressionNode>();

            OrExpressionNode node = new OrExpressionNode();
            node.Parse(context);

            this.expressions.Add(node);

            // The loop stops at the first token that is not OR and leaves it for the enclosing
            // parser, such as the CLOSE inside CHECK ( ... ).
            while (context.Match("OR"))
            {
                context.SkipToken("OR");

                node = new OrExpressionNode();
                node.Parse(context);

                this.expressions.Add(node);
            }
        }
    }
}
