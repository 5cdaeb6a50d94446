using System;
using System.Collections;

namespace MapInstaller
{
    /// <summary>
    /// A mod patch of the server's depository: it brings the mod from one version to another.
    /// Patches sort by the version they start from, then by the version they reach.
    /// </summary>
    public class Patch : IComparable
    {
        public Version versionFrom;
        public Version versionTo;
        public Uri url;

        public Patch(Version from, Version to, Uri url)
        {
            this.versionFrom = from;
            this.versionTo = to;
            this.url = url;
        }

        public int CompareTo(object obj)
        {
            Patch other = (Patch)obj;
            int result = versionFrom.CompareTo(other.versionFrom);
            if (result == 0)
            {
                result = versionTo.CompareTo(other.versionTo);
            }
            return result;
        }

        /// <summary>
        /// The patch from the installed version straight to the available one; else the patch from the
        /// installed version that goes furthest without passing the available one; else null.
        /// </summary>
        public static Patch GetCorrectPatch(ArrayList patches, Version installed, Version available)
        {
            Patch best = null;
            foreach (Patch patch in patches)
            {
                if (patch.versionFrom == installed && patch.versionTo <= available && (best == null || patch.versionTo > best.versionTo))
                {
                    best = patch;
                }
            }
            return best;
        }
    }
}
