/*
 * Upgrades an existing SQLite project store step by step, up to 6.0.3 SR2 at most. ConvertAsync
 * keeps a local version and service-release pair and runs a chain of if blocks. Each block checks
 * that pair, logs a telemetry trace, runs one migration against the configuration's connection
 * identifier, and advances the pair so the next block can match, so a single call can run many
 * steps in a row. At some points the whole store is handed to C6Converter.RunAsync, and after most
 * of those runs the pair is re-read from the configuration instead of being set locally. The
 * database is vacuumed at the end, and the cached project info is reset when the flag kept through
 * the chain is still set.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    internal static partial class ProjectConverter
    {
        #region Private Methods

        /// <summary>
        /// Runs every migration that applies, from the project's stored version upward. The file
        /// path, progress and cancellationToken reach only the C6Converter runs; the other steps
        /// get just the connection identifier and, for some, the engine. No step is wrapped in a
        /// try block, so an exception from any step propagates at once and skips the later steps,
        /// the VACUUM and the reset.
        /// </summary>
        internal static async Task ConvertAsync(CitaviEngine engine, DesktopProjectConfiguration desktopConfiguration, string c6ProjectFilePath, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Read once at the start. From here on the local copy, not the configuration, decides
            // which block matches. Version.Equals compares all four components, so new Version(3,
            // 0) does not equal 3.0.0 because its Build is -1; a stored version matches a block
            // only if it has the same number of components as that block's literal.
            var projectVersion = desktopConfiguration.SQLiteProjectInfo.Version;
            // Null until it is read from the configuration after the 2.9.x chain; the 2.9.x steps
            // never look at it.
            int? serviceRelease = default;
            // Set by each local step and cleared after a C6Converter run that re-reads the
            // version, so whether the final reset happens depends on the last step that touched
            // it.
            var refreshDesktopConfiguration = false;

            // The 2.9.x chain works because each block rewrites projectVersion to the value the
            // next block tests. A store at 2.9.10 runs all twelve steps up to 3.0, and a store at
            // 2.9.18 enters at the 2.9.18 block and runs the last five.
            if (projectVersion.Equals(new Version(2, 9, 10)))
            {
                // Each trace is written before its step runs, so a step that throws still leaves
                // its trace behind.
                Telemetry.TrackTrace("Convert 2.9.10 to 2.9.11");
                await Convert_2_9_10_To_2_9_11(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 11);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 11)))
            {
                Telemetry.TrackTrace("Convert 2.9.11 to 2.9.12");
                await Convert_2_9_11_To_2_9_12(desktopConfiguration.ConnectionIdentifier, engine);
                projectVersion = new Version(2, 9, 12);
                refreshDesktopConfiguration = true;
            }
            // This step goes from 2.9.12 straight to 2.9.14, and the next block tests for 2.9.14.
            if (projectVersion.Equals(new Version(2, 9, 12)))
            {
                Telemetry.TrackTrace("Convert 2.9.12 to 2.9.14");
                await Convert_2_9_12_To_2_9_14(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 14);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 14)))
            {
                Telemetry.TrackTrace("Convert 2.9.14 to 2.9.15");
                await Convert_2_9_14_To_2_9_15(desktopConfiguration.ConnectionIdentifier, engine);
                projectVersion = new Version(2, 9, 15);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 15)))
            {
                Telemetry.TrackTrace("Convert 2.9.15 to 2.9.16");
                await Convert_2_9_15_To_2_9_16(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 16);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 16)))
            {
                Telemetry.TrackTrace("Convert 2.9.16 to 2.9.17");
                await Convert_2_9_16_To_2_9_17(desktopConfiguration.ConnectionIdentifier, desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 17);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 17)))
            {
                Telemetry.TrackTrace("Convert 2.9.17 to 2.9.18");
                await Convert_2_9_17_To_2_9_18(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 18);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 18)))
            {
                Telemetry.TrackTrace("Convert 2.9.18 to 2.9.19");
                await Convert_2_9_18_To_2_9_19(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 19);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 19)))
            {
                Telemetry.TrackTrace("Convert 2.9.19 to 2.9.20");
                await Convert_2_9_19_To_2_9_20(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 20);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 20)))
            {
                Telemetry.TrackTrace("Convert 2.9.20 to 2.9.21");
                await Convert_2_9_20_To_2_9_21(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 21);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 21)))
            {
                Telemetry.TrackTrace("Convert 2.9.21 to 2.9.22");
                await Convert_2_9_21_To_2_9_22(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(2, 9, 22);
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(2, 9, 22)))
            {
                Telemetry.TrackTrace("Convert 2.9.22 to 3");
                await Convert_2_9_22_To_3(desktopConfiguration.ConnectionIdentifier);
                // Set as a two-component version so it equals the new Version(3, 0) literals
                // tested below.
                projectVersion = new Version(3, 0);
                refreshDesktopConfiguration = true;
            }

            // Taken from the configuration here, not from any step, because the 2.9.x steps track
            // only the version. The value is an int?, and under lifted comparison a null makes
            // every == and < test below false, so no 3.0 service-release step runs for it.
            serviceRelease = desktopConfiguration.SQLiteProjectInfo.ServiceRelease;

            // SR0 takes one step straight to SR4, so the SR2, SR3 and SR4 blocks below are
            // skipped. With SR0 the run is SR0 to SR4, then SR4 to SR5, then SR5 to SR6; with SR1
            // every block from SR2 up runs, five steps in all.
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace("Convert 3.0 to 3.0 SR 4");
                await Convert_30_To_30SR4(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 4;
                refreshDesktopConfiguration = true;
            }
            // These tests use < rather than ==, so a store at any lower service release runs every
            // remaining block in order. A value already above 6 skips them all and goes to
            // C6Converter unchanged.
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease < 2)
            {
                Telemetry.TrackTrace("Convert 3.0 SR 1 to 3.0 SR 2");
                await Convert_30SR1_To_30SR2(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 2;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease < 3)
            {
                Telemetry.TrackTrace("Convert 3.0 SR 2 to 3.0 SR 3");
                await Convert_30SR2_To_30SR3(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 3;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease < 4)
            {
                Telemetry.TrackTrace("Convert 3.0 SR 3 to 3.0 SR 4");
                await Convert_30SR3_To_30SR4(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 4;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease < 5)
            {
                Telemetry.TrackTrace("Convert 3.0 SR 4 to 3.0 SR 5");
                await Convert_30SR4_To_30SR5(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 5;
                refreshDesktopConfiguration = true;
            }
            // SR6 is the highest service release these blocks produce for 3.0.
            if (projectVersion.Equals(new Version(3, 0)) && serviceRelease < 6)
            {
                Telemetry.TrackTrace("Convert 3.0 SR 5 to 3.0 SR 6");
                await Convert_30SR5_To_30SR6(desktopConfiguration.ConnectionIdentifier);
                serviceRelease = 6;
                refreshDesktopConfiguration = true;
            }

            // Every store still at 3.0, whatever its service release, goes through C6Converter
            // with the current pair. The SR blocks above therefore decide which service release it
            // is given.
            if (projectVersion.Equals(new Version(3, 0)))
            {
                Telemetry.TrackTrace("Converting Citavi 3 to Citavi 5");
                await C6Converter.RunAsync(desktopConfiguration, c6ProjectFilePath, projectVersion, serviceRelease, progress, cancellationToken);
                // Cleared because the pair is re-read from the configuration below; any later
                // local step sets it again.
                refreshDesktopConfiguration = false;
                // The chain continues from the version and service release the configuration
                // reports after the run, not from a value set here.
                projectVersion = desktopConfiguration.SQLiteProjectInfo.Version;
                serviceRelease = desktopConfiguration.SQLiteProjectInfo.ServiceRelease;
            }
            // && binds tighter than ||, so this block matches 3.0 SR7 or 3.9 SR0, and both leave
            // as 3.9 SR1.
            if ( projectVersion.Equals(new Version(3, 0)) && serviceRelease == 7 || projectVersion.Equals(new Version(3, 9)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace("Convert 3.9 SR 0 to 3.9 SR 1");
                await Convert_39SR0_To_39SR1(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9);
                serviceRelease = 1;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 9)) && serviceRelease == 1)
            {
                Telemetry.TrackTrace("Convert 3.9 SR 1 to 3.9 SR 2");
                await Convert_39SR1_To_39SR2(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9);
                serviceRelease = 2;
                refreshDesktopConfiguration = true;
            }
            // Moves to the three-component 3.9.1, which the next block tests with a
            // three-component literal.
            if (projectVersion.Equals(new Version(3, 9)) && serviceRelease == 2)
            {
                Telemetry.TrackTrace("Convert 3.9 SR 2 to 3.9.1 SR 0");
                await Convert_39SR2_To_391(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9, 1);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 9, 1)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace("Convert 3.9.1 SR 0 to 3.9.2 SR 0");
                await Convert_391_To_392(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9, 2);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(3, 9, 2)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace("Convert 3.9.2 SR 0 to 3.9.9 SR 0");
                await Convert_392_To_399(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9, 9);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            // Stays at 3.9.9 and only raises the service release, so the SR1 test in the next
            // block matches.
            if (projectVersion.Equals(new Version(3, 9, 9)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace("Convert 3.9.9 SR 0 to 3.9.9 SR 1");
                await Convert_399_To_399SR1(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(3, 9, 9);
                serviceRelease = 1;
                refreshDesktopConfiguration = true;
            }
            // 3.9.9 SR1 is handed to C6Converter, as in the 3.0 case above, and the pair is
            // re-read afterwards.
            if (projectVersion.Equals(new Version(3, 9, 9)) && serviceRelease == 1)
            {
                Telemetry.TrackTrace("Converting Citavi 4 to Citavi 6");
                await C6Converter.RunAsync(desktopConfiguration, c6ProjectFilePath, projectVersion, serviceRelease, progress, cancellationToken);
                refreshDesktopConfiguration = false;
                projectVersion = desktopConfiguration.SQLiteProjectInfo.Version;
                serviceRelease = desktopConfiguration.SQLiteProjectInfo.ServiceRelease;
            }
            // This is an ordering test, not an equality test. Any version at or below 5.3.3 that
            // gets this far goes to C6Converter, including one that matched none of the blocks
            // above. No telemetry trace is written for this run.
            if(projectVersion <= new Version (5,3,3))
            {                 
                await C6Converter.RunAsync(desktopConfiguration, c6ProjectFilePath, projectVersion, serviceRelease, progress, cancellationToken);
                refreshDesktopConfiguration = false;
                projectVersion = desktopConfiguration.SQLiteProjectInfo.Version;
                serviceRelease = desktopConfiguration.SQLiteProjectInfo.ServiceRelease;
            }
            // Unlike the earlier converter runs, the pair is not re-read here. The version is set
            // locally to 5.8.0 SR0 and the flag is set, so the 5.8.x chain starts straight after
            // and the cached info is reset at the end.
            if (projectVersion.Equals(new Version(5,3,3)) && serviceRelease == 2)
            {
                Telemetry.TrackTrace($"Converting 5.3.3 SR2 to 5.8");
                await C6Converter.RunAsync(desktopConfiguration, c6ProjectFilePath, projectVersion, serviceRelease, progress, cancellationToken);
                projectVersion = new Version(5, 8, 0);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            // In the 5.8.x chain each block requires service release 0 and leaves it at 0. A store
            // at 5.8.0 SR0 runs fourteen steps up to 5.8.14 and then goes on into 6.0.0.0.
            if (projectVersion.Equals(new Version(5, 8, 0)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.0 SR0 to 5.8.1");
                await Convert_580SR0_To_581(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 1);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 1)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.1 SR0 to 5.8.2");
                await Convert_581SR0_To_582(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 2);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 2)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.2 SR0 to 5.8.3");
                await Convert_582SR0_To_583(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 3);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 3)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.3 SR0 to 5.8.4");
                await Convert_583SR0_To_584(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 4);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 4)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.4 SR0 to 5.8.5");
                await Convert_584SR0_To_585(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 5);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 5)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.5 SR0 to 5.8.6");
                await Convert_585SR0_To_586(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 6);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 6)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.6 SR0 to 5.8.7");
                await Convert_586SR0_To_587(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 7);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 7)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.7 SR0 to 5.8.8");
                await Convert_587SR0_To_588(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 8);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 8)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.8 SR0 to 5.8.9");
                await Convert_588SR0_To_589(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 9);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 9)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.9 SR0 to 5.8.10");
                await Convert_589SR0_To_5810(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 10);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 10)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.10 SR0 to 5.8.11");
                await Convert_5810SR0_To_5811(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 11);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 11)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.11 SR0 to 5.8.12");
                await Convert_5811SR0_To_5812(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 12);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 12)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.12 SR0 to 5.8.13");
                await Convert_5812_To_5813(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 13);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 13)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.13 SR0 to 5.8.14");
                await Convert_5813_To_5814(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(5, 8, 14);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(5, 8, 14)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 5.8.14 to 6.0.0.0 - Sanitizing");
                await Convert_5814_To_6000(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(6, 0, 0, 0);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(6, 0, 0, 0)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 6.0.0 to 6.0.0 SR1");
                await Convert_6000_To_6000SR1(desktopConfiguration.ConnectionIdentifier, engine);
                projectVersion = new Version(6, 0, 0, 0);
                serviceRelease = 1;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(6, 0, 0, 0)) && serviceRelease == 1)
            {
                Telemetry.TrackTrace($"Converting 6.0.0 SR1 to 6.0.1");
                await Convert_6000SR1_To_6010(desktopConfiguration.ConnectionIdentifier);
                // Drops back to three components, which the 6.0.x blocks below use.
                projectVersion = new Version(6, 0, 1);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(6, 0, 1)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 6.0.1 to 6.0.2");
                await Convert_6010_To_6020(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(6, 0, 2);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(6, 0, 2)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 6.0.2 to 6.0.3");
                await Convert_6020_To_6030(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(6, 0, 3);
                serviceRelease = 0;
                refreshDesktopConfiguration = true;
            }
            // 6.0.3 moves through SR1 to SR2, and 6.0.3 SR2 is the last state any block in the
            // chain sets.
            if (projectVersion.Equals(new Version(6, 0, 3)) && serviceRelease == 0)
            {
                Telemetry.TrackTrace($"Converting 6.0.3 to 6.0.3 SR1");
                await Convert_6030_To_6030SR1(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(6, 0, 3);
                serviceRelease = 1;
                refreshDesktopConfiguration = true;
            }
            if (projectVersion.Equals(new Version(6, 0, 3)) && serviceRelease == 1)
            {
                Telemetry.TrackTrace($"Converting 6.0.3 SR1 to 6.0.3 SR2");
                await Convert_6030SR1_To_6030SR2(desktopConfiguration.ConnectionIdentifier);
                projectVersion = new Version(6, 0, 3);
                serviceRelease = 2;
                refreshDesktopConfiguration = true;
            }

            // Runs on every call, whether or not any step ran, on a new connection that the using
            // blocks dispose. SQLite's VACUUM rebuilds the database file and cannot run inside an
            // open transaction, so it is issued as a standalone command after all steps finish.
            using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(desktopConfiguration.ConnectionIdentifier))
            using (var command = connectionInfo.CreateCommand())
            {
                command.CommandText = $"VACUUM";
                await command.ExecuteNonQueryAsync();
            }

            // Runs only while the flag is set. It is skipped when no step ran, or when the last
            // step that touched the flag was a converter run that re-read the configuration and
            // cleared it.
            if (refreshDesktopConfiguration)
                await desktopConfiguration.SQLiteProjectInfo.ResetAsync();
        }

        #endregion
    }
}
