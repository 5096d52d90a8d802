/*
 * Parses PRIMARY KEY or UNIQUE and sets exactly one of the primary and unique flags.
 */
namespace Generator
{
    class UniqueSpecificationNode : INode
    {
        private bool primary;
        private bool unique;

        public void Parse(SqlParseContext context)
        {
            if (context.Match("PRIMARY"))
            {
                context.SkipToken("PRIMARY");
                context.SkipToken("KEY");
                this.primary = true;
            }
            else
            {
                // Any token other than PRIMARY is expected to be UNIQUE, because SkipToken is
                // called for it unconditionally.
                context.SkipToken("UNIQUE");
                this.unique = true;
            }
        }
    }
}
