/*
 * Consumes the required REFERENCES keyword and hands the referenced table and its optional column
 * list to ReferencedTableAndColumnListNode.
 */
namespace Generator
{
    class ReferencesSpecificationNode : INode
    {
        private ReferencedTableAndColumnListNode referencedTableAndColumnListNode;

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("REFERENCES");

            this.referencedTableAndColumnListNode = new ReferencedTableAndColumnListNode();
            this.referencedTableAndColumnListNode.Parse(context);
        }
    }
}
