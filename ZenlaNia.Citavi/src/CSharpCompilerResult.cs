using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Outcome of compiling a macro: the loaded assembly when the compilation succeeded, and the
	/// compiler's diagnostics in either case.
	/// </summary>
	public class CSharpCompilerResult
	{
		internal CSharpCompilerResult(Assembly compiledAssembly, IReadOnlyList<Diagnostic> diagnostics)
		{
			CompiledAssembly = compiledAssembly;
			Diagnostics = diagnostics;
		}

		public Assembly CompiledAssembly { get; }

		public IReadOnlyList<Diagnostic> Diagnostics { get; }

		/// <summary>
		/// Only the diagnostics of severity Error.
		/// </summary>
		public IReadOnlyList<Diagnostic> Errors => Diagnostics.Where(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error).ToList();

		public bool Success => CompiledAssembly != null;
	}
}
