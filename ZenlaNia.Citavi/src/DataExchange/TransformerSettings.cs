using System.Reflection;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Shared part of a transformer's import and export settings: the help text and the
    /// transformer's own C# code (saved as "Flags"), which holds its Filter or Fetcher class.
    /// </summary>
    public abstract class TransformerSettings
    {
        #region Fields

        private string _code;
        private Assembly _assembly;
        private bool _compiled;

        #endregion

        #region Properties

        /// <summary>
        /// Setting new code drops the assembly compiled from the old one.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                _assembly = null;
                _compiled = false;
            }
        }

        public TransformerHelpContext HelpContext { get; set; }

        /// <summary>
        /// The assembly compiled from Code, or null when there is no code or it does not compile.
        /// It is compiled once, on first use.
        /// </summary>
        public Assembly Assembly
        {
            get
            {
                if (!_compiled)
                {
                    _compiled = true;
                    if (!string.IsNullOrWhiteSpace(_code))
                    {
                        var result = CSharpCompiler.Compile(_code);
                        _assembly = result.Success ? result.CompiledAssembly : null;
                    }
                }
                return _assembly;
            }
        }

        #endregion
    }
}
