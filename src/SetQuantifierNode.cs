/*
 * Consumes DISTINCT and sets isDistinct, or consumes ALL and leaves it false; any other token is
 * left unconsumed.
 */
namespace Generator
{
    class SetQuantifierNode : INode
    {
        bool isDistinct;

        public void Parse(SqlParseContext context)
        {
            if (context.Match("DISTINCT"))
            {
                this.isDistinct = true;
                context.SkipToken("DISTINCT");
            }
            else if (context.Match("ALL"))
            {
                context.SkipToken("ALL");
            }
        }
    }
}
