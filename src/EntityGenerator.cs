/*
 * Runs as a custom tool that parses the input SQL file into statements and turns each statement
 * into a generated type. The scanner reads the file from disk by name, and the parser returns the
 * statement list. One EntityBuilder is reused, with each Build followed by GetResult to collect
 * that statement's type declaration. All types go into one namespace named from the base class's
 * FileNameSpace, which is rendered through its CodeProvider and returned as bytes.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Generator
{
    [ComVisible(true)]
    [Guid("001C6CC3-89CF-4233-B53F-1C77D3C70340")]
    public class EntityGenerator : Microsoft.CustomTool.BaseCodeGeneratorWithSite
    {
        /// <summary>
        /// Prefixes .sql to the base extension so the output name carries both, for example .sql.cs
        /// when the base returns .cs.
        /// </summary>
        public override string GetDefaultExtension()
        {
            return ".sql" + base.GetDefaultExtension();
        }

        protected override byte[] GenerateCode(string inputFileName, string inputFileContent)
        {
            //Read from file
            SqlScanner scanner = new SqlScanner(File.OpenRead(inputFileName));
            SqlParseContext context = new SqlParseContext(scanner);
            SqlParser parser = new SqlParser();
            IList<StatementNode> statements = parser.Parse(context);

            // create the compile unit and namespace
            CodeCompileUnit codeCompileUnit = new CodeCompileUnit();
            CodeNamespace codeNamespace = new CodeNamespace();
            codeCompileUnit.Namespaces.Add(codeNamespace);

            // create the class
            EntityBuilder builder = new EntityBuilder();
            // Build and GetResult are paired per statement, so the types are added in the order
            // the statements appear in the file.
            foreach (StatementNode statement in statements)
            {
                builder.Build(statement);
                CodeTypeDeclaration typeDeclaration = builder.GetResult();
                codeNamespace.Types.Add(typeDeclaration);
            }

            codeNamespace.Name = FileNameSpace;

            using (StringWriter swr = new StringWriter())
            {
                CodeProvider.GenerateCodeFromCompileUnit(codeCompileUnit, swr, null);
                // Encoding.Default is UTF-8 on .NET.
                return Encoding.Default.GetBytes(swr.ToString());
            }
        }
    }
}
