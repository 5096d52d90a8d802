// Stand-in for the Visual Studio SDK's single-file-generator base class, which no registry serves
// in this namespace and form. It holds only what EntityGenerator calls, plus Generate, the call
// that the host (Visual Studio, here the example program) makes.
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace Microsoft.CustomTool
{
    public abstract class BaseCodeGeneratorWithSite
    {
        private string fileNameSpace = "";
        private CodeDomProvider codeProvider = new CSharpCodeProvider();

        /// <summary>
        /// The namespace the host handed in with the last Generate call.
        /// </summary>
        protected string FileNameSpace
        {
            get { return this.fileNameSpace; }
        }

        /// <summary>
        /// The provider of the project's language. Visual Studio picks it from the project; here it
        /// is always C#.
        /// </summary>
        protected CodeDomProvider CodeProvider
        {
            get { return this.codeProvider; }
        }

        public virtual string GetDefaultExtension()
        {
            return "." + this.CodeProvider.FileExtension;
        }

        /// <summary>
        /// What the host calls for one input file: keeps the namespace, then returns the bytes of
        /// the generated file.
        /// </summary>
        public byte[] Generate(string inputFilePath, string inputFileContents, string defaultNamespace)
        {
            this.fileNameSpace = defaultNamespace;
            return this.GenerateCode(inputFilePath, inputFileContents);
        }

        protected abstract byte[] GenerateCode(string inputFileName, string inputFileContent);
    }
}
