/*
 * Parses a comma-separated list of one or more identifiers into names; for example, a, b, c gives
 * [a, b, c].
 */
using System;
using System.Collections.Generic;

namespace Generator
{
    class ColumnNameListNode : INode
    {
        private List<String> names;

        public void Parse(SqlParseContext context)
        {
            this.names = new List<string>();

            ColumnNameItem item = new ColumnNameItem();
            item.Parse(context);
            this.names.Add(item.Value);

            // Each COMMA must be followed by another identifier. The loop stops at the first token
            // that is not a COMMA and leaves it unconsumed.
            while (context.Match("COMMA"))
            {
                context.SkipToken("COMMA");
                item = new ColumnNameItem();
                item.Parse(context);
                this.names.Add(item.Value);
            }
        }

        /// <summary>
        /// Returns the internal list itself, which is null if Parse has not run.
        /// </summary>
        public IList<String> Names
        {
            get
            {
                return this.names;
            }
        }

    }
}
