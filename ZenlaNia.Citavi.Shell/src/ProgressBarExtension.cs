/*
 * Clamps a value into the progress bar's Minimum to Maximum range before assigning it, so with
 * range 0 to 100, a value of 150 becomes 100.
 */
using System;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    internal static class ProgressBarExtension
    {
        public static void SetValueSafe(this ProgressBar progressBar, int value)
        {
            value = Math.Max(progressBar.Minimum, value);
            value = Math.Min(progressBar.Maximum, value);
            progressBar.Value = value;
        }
    }
}
