/*
 * Checks Patch.GetCorrectPatch over one list of patches, and the order that Sort gives that list.
 */
using System;
using System.Collections;
using Xunit;

namespace MapInstaller.Tests
{
    public class PatchTests
    {
        /// <summary>
        /// Builds a patch between two versions, with a loopback URL named after them.
        /// </summary>
        private static Patch P(string from, string to)
        {
            return new Patch(new Version(from), new Version(to), new Uri("http://127.0.0.1/patch_" + from + "_" + to + ".exe"));
        }

        [Fact]
        public void GetCorrectPatchPrefersTheDirectPatchThenTheFurthestStepThenNoneAndSortOrdersByFromThenTo()
        {
            Version installed = new Version("1.0");
            Version available = new Version("1.3");
            ArrayList patches = new ArrayList { P("1.1", "1.3"), P("1.0", "1.2"), P("1.0", "1.4"), P("1.0", "1.1") };
            // With 1.0 installed, 1.3 available and no direct patch, the furthest step not past
            // 1.3 is 1.0-1.2; 1.0-1.4 overshoots and 1.1-1.3 starts elsewhere.
            Assert.Equal(new Version("1.2"), Patch.GetCorrectPatch(patches, installed, available).versionTo);
            patches.Add(P("1.0", "1.3"));
            Assert.Equal(new Version("1.3"), Patch.GetCorrectPatch(patches, installed, available).versionTo);
            // No patch starts at 0.9, so the result is null.
            Assert.Null(Patch.GetCorrectPatch(patches, new Version("0.9"), available));

            patches.Sort();
            string order = "";
            foreach (Patch patch in patches)
            {
                order += patch.versionFrom + "-" + patch.versionTo + " ";
            }
            Assert.Equal("1.0-1.1 1.0-1.2 1.0-1.3 1.0-1.4 1.1-1.3 ", order);
        }
    }
}
