/*
 * Consumes CONSTRAINT and the qualified name after it; the name is kept in the node but not
 * exposed.
 */
namespace Generator
{
    class ConstraintNameDefinitionNode : INode
    {
        private QualifiedNameNode qualifiedNameNode;

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("CONSTRAINT");

            this.qualifiedNameNode = new QualifiedNameNode();
            this.qualifiedNameNode.Parse(context);
        }
    }
}
