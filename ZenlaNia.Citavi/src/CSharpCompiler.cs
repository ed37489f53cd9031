using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Compiles the C# source of citation style macros (component parts, template conditions,
	/// citation comparers) into an in-memory assembly. The macros see every assembly loaded in
	/// the application domain, the engine included.
	/// </summary>
	public static class CSharpCompiler
	{
		#region Fields

		static readonly object _lock = new object();
		static List<MetadataReference> _references;
		static int _compilationCount;

		#endregion

		#region Methods

		/// <summary>
		/// Collects the references ahead of the first compilation, so the first macro does not
		/// pay for it.
		/// </summary>
		public static void Initalize()
		{
			GetReferences();
		}

		public static CSharpCompilerResult Compile(string code)
		{
			var syntaxTree = CSharpSyntaxTree.ParseText(code ?? string.Empty, new CSharpParseOptions(LanguageVersion.Latest));
			var assemblyName = "CitaviMacro" + System.Threading.Interlocked.Increment(ref _compilationCount);

			var compilation = CSharpCompilation.Create(
				assemblyName,
				new[] { syntaxTree },
				GetReferences(),
				new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release));

			using (var stream = new MemoryStream())
			{
				var emitResult = compilation.Emit(stream);
				var diagnostics = emitResult.Diagnostics.Where(diagnostic => diagnostic.Severity != DiagnosticSeverity.Hidden).ToList();

				if (!emitResult.Success)
					return new CSharpCompilerResult(null, diagnostics);

				return new CSharpCompilerResult(Assembly.Load(stream.ToArray()), diagnostics);
			}
		}

		/// <summary>
		/// The references are taken again when assemblies were loaded since the last call, so a
		/// macro can use an add-on loaded later.
		/// </summary>
		static List<MetadataReference> GetReferences()
		{
			lock (_lock)
			{
				var assemblies = AppDomain.CurrentDomain.GetAssemblies()
					.Where(assembly => !assembly.IsDynamic && !string.IsNullOrEmpty(assembly.Location) && File.Exists(assembly.Location))
					.GroupBy(assembly => assembly.GetName().Name, StringComparer.OrdinalIgnoreCase)
					.Select(group => group.First())
					.ToList();

				if (_references == null || _references.Count != assemblies.Count)
					_references = assemblies.Select(assembly => (MetadataReference)MetadataReference.CreateFromFile(assembly.Location)).ToList();

				return _references;
			}
		}

		#endregion
	}
}
