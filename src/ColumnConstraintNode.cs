/*
 * Parses a single column constraint, chosen by the current token's definition, and records its
 * effect on nullability. NOT NULL and NULL are consumed here. PRIMARY, UNIQUE, REFERENCES and
 * CHECK are handed to their own nodes, which consume the rest of the clause.
 */
using System;

namespace Generator
{
    class ColumnConstraintNode : INode
    {
        /// <summary>
        /// Tri-state: null means the constraint says nothing about nullability, which
        /// DefaultAndConstraintListNode treats the same as false.
        /// </summary>
        private bool? notNull = null;
        private INode constraint;

        public void Parse(SqlParseContext context)
        {
            switch (context.CurrentToken.Def)
            {
                case "NOT":
                    context.SkipToken("NOT");
                    context.SkipToken("NULL");
                    this.notNull = true;
                    break;

                case "NULL":
                    context.SkipToken("NULL");
                    this.notNull = false;
                    break;

                // PRIMARY KEY implies non-nullable, so notNull is set here before the shared
                // unique-specification node reads PRIMARY KEY.
                case "PRIMARY":
                    this.notNull = true;
                    this.constraint = new UniqueSpecificationNode();
                    this.constraint.Parse(context);
                    break;

                case "UNIQUE":
                    this.constraint = new UniqueSpecificationNode();
                    this.constraint.Parse(context);
                    break;

                case "REFERENCES":
                    this.constraint =  new ReferencesSpecificationNode();
                    this.constraint.Parse(context);
                    break;

                case "CHECK":
                    this.constraint = new CheckConstraintDefinitionNode();
                    this.constraint.Parse(context);
                    break;

                // Any other token is rejected with a plain Exception, and nothing is consumed.
                default:
                    throw new Exception();
            }
        }

        public bool? NotNull
        {
            get
            {
                return this.notNull;
            }
        }

    }
}
