/*
 * Parses one column constraint, optionally introduced by CONSTRAINT and a qualified name, and
 * exposes whether it forces the column to be non-nullable.
 */
namespace Generator
{
    class ColumnConstraintDefinitionNode : INode
    {
        private ConstraintNameDefinitionNode constraintNameDefinitionNode;
        private ColumnConstraintNode columnConstraintNode;

        public void Parse(SqlParseContext context)
        {
            if (context.Match("CONSTRAINT"))
            {
                this.constraintNameDefinitionNode = new ConstraintNameDefinitionNode();
                this.constraintNameDefinitionNode.Parse(context);
            }

            this.columnConstraintNode = new ColumnConstraintNode();
            this.columnConstraintNode.Parse(context);
        }

        /// <summary>
        /// Passes through the inner constraint's tri-state: true for NOT NULL or PRIMARY KEY, false
        /// for an explicit NULL, and null for UNIQUE, REFERENCES or CHECK. Read it only after
        /// Parse, since the inner node is created there.
        /// </summary>
        public bool? NotNull
        {
            get
            {
                return this.columnConstraintNode.NotNull;
            }
        }
    }
}
