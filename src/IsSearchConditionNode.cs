/*
 * Parses a boolean primary, optionally followed by IS NULL or IS NOT NULL. A NOT after IS is
 * consumed without being recorded, and NULL is required once IS has been seen.
 */
namespace Generator
{
    class IsSearchConditionNode : INode
    {
        private BooleanPrimaryNode booleanPrimaryNode;

        public void Parse(SqlParseContext context)
        {
            this.booleanPrimaryNode = new BooleanPrimaryNode();
            this.booleanPrimaryNode.Parse(context);
            
            if (context.Match("IS"))
            {
                context.SkipToken("IS");

                if (context.Match("NOT"))
                {
                    context.SkipToken("NOT");
                }

                context.SkipToken("NULL");
            }
        }
    }
}
