/*
 * Records whether the sign is MINUS, then consumes the PLUS or MINUS token.
 */
namespace Generator
{
    class SignNode : INode
    {
        private bool negative;


        public void Parse(SqlParseContext context)
        {
            this.negative = context.Match("MINUS");
            context.SkipTokenAny("PLUS", "MINUS");
        }
    }

}
