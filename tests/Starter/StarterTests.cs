/*
 * Copies the starter assembly into a temp folder as Citavi.exe and runs it under Mono with one
 * project path argument. It checks that the starter exits within a minute and has started
 * bin/Citavi Program.exe with that path. The program compiled there writes its arguments, joined
 * by '|', to a marker file.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace ZenlaNia.Tests.Starter
{
	public class StarterTests
	{
		[Fact]
		public void StarterShowsSplashAndStartsTheMainProgramWithTheFileArgument()
		{
			var directory = Path.Combine(Path.GetTempPath(), "starter-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(directory, "bin"));
			var starter = Path.Combine(directory, "Citavi.exe");
			File.Copy(typeof(Fenvano.Citavi.StartSwitch.Starter).Assembly.Location, starter);

			// The main program here only records the arguments it was started with.
			var marker = Path.Combine(directory, "started.txt");
			var results = new CSharpCodeProvider().CompileAssemblyFromSource(
				new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(directory, "bin", "Citavi Program.exe") },
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + marker + "\", string.Join(\"|\", a)); } }");
			Assert.False(results.Errors.HasErrors);

			// The path holds a space and is quoted: read back as one argument it gives the exact
			// path, while split in two the marker would read /tmp/My|Project.ctv6.
			var startInfo = new ProcessStartInfo("mono", "\"" + starter + "\" \"/tmp/My Project.ctv6\"") { UseShellExecute = false };
			startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (var process = Process.Start(startInfo))
			{
				Assert.True(process.WaitForExit(60000), "the splash screen did not close");
			}

			Assert.Equal("/tmp/My Project.ctv6", File.ReadAllText(marker));
			Directory.Delete(directory, true);
		}
	}
}
