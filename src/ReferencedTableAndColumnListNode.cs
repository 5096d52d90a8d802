/*
 * Parses the target of a REFERENCES clause: a qualified table name, optionally followed by a
 * parenthesized column list, for example t (a, b).
 */
namespace Generator
{
    class ReferencedTableAndColumnListNode : INode
    {
        private QualifiedNameNode qualifiedNameNode;
        private ColumnNameListNode columnNameListNode;

        public void Parse(SqlParseContext context)
        {
            this.qualifiedNameNode = new QualifiedNameNode();
            this.qualifiedNameNode.Parse(context);

            // Without OPEN, columnNameListNode stays null and only the table name is kept.
            if (context.Match("OPEN"))
            {
                context.SkipToken("OPEN");

                this.columnNameListNode = new ColumnNameListNode();
                this.columnNameListNode.Parse(context);

                context.SkipToken("CLOSE");
            }
        }
    }
}
