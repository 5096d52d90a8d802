/*
 * Parses the clauses that may follow a column's data type: at most one DEFAULT clause and any
 * number of column constraints, in any order. It loops on the current token's definition and hands
 * each clause to its own node. It stops at the first token that starts neither kind of clause and
 * leaves that token for the caller. NotNull then summarizes the collected constraints.
 */
using System;
using System.Collections.Generic;

namespace Generator
{
    class DefaultAndConstraintListNode : INode
    {
        private DefaultClauseNode defaultClauseNode;

        /// <summary>
        /// Holds the constraints in source order; the list is empty when the column has none.
        /// </summary>
        List<ColumnConstraintDefinitionNode> columnConstraintDefinitionNodeList;

        public void Parse(SqlParseContext context)
        {
            this.columnConstraintDefinitionNodeList = new List<ColumnConstraintDefinitionNode>();
            ColumnConstraintDefinitionNode columnConstraintDefinitionNode = null;

            bool defined = false;
            bool parsing = true;
            while (parsing)
            {
                switch (context.CurrentToken.Def)
                {
                    case "DEFAULT":
                        // A second DEFAULT anywhere in the sequence throws; for example, DEFAULT 1
                        // NOT NULL DEFAULT 2 fails at the second DEFAULT.
                        if (defined) throw new Exception("Duplicate default.");
                        defined = true;
                        this.defaultClauseNode = new DefaultClauseNode();
                        this.defaultClauseNode.Parse(context);
                        break;

                    case "CONSTRAINT":
                    case "NOT":
                    case "NULL":
                    case "UNIQUE":
                    case "PRIMARY":
                    case "REFERENCES":
                    case "CHECK":
                    case "<ColumnConstraintDefinition>":
                        columnConstraintDefinitionNode = new ColumnConstraintDefinitionNode();
                        columnConstraintDefinitionNode.Parse(context);

                        this.columnConstraintDefinitionNodeList.Add(columnConstraintDefinitionNode);
                        break;

                    default:
                        // Any other token, such as a COMMA or CLOSE, ends the loop without being
                        // consumed.
                        parsing = false;
                        break;
                }
            }
        }

        /// <summary>
        /// True if at least one constraint reports true. NULL NOT NULL gives true, while a lone
        /// NULL or a lone UNIQUE gives false because false and null both count as nullable.
        /// </summary>
        public bool NotNull
        {
            get
            {
                foreach (ColumnConstraintDefinitionNode node in this.columnConstraintDefinitionNodeList)
                {
                    if (node.NotNull == true)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }
    }
}
