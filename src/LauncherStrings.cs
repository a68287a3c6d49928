/*
 * Gives the launcher its texts by method name: every accessor calls GetString without an argument,
 * the compiler fills in the caller's name, and that name is the key looked up in one shared
 * resource manager. ResourceStrings in namespace TelriVik adds nothing, so a call through it runs
 * the inherited static accessor and looks up the same key.
 */
using System.Runtime.CompilerServices;

namespace AppLaunch
{
    /// <summary>
    /// The launcher's own strings, read from its string resource (LauncherStrings.resx, embedded
    /// under its hashed name) through HashedResourceManager. Each method returns the value under
    /// its own name.
    /// </summary>
    class LauncherStrings
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every accessor and by
        /// ResourceStrings, since a derived class gets no copy of its base's static fields.
        /// </summary>
        private static readonly HashedResourceManager resourceManager =
            new HashedResourceManager("LauncherStrings", typeof(LauncherStrings).Assembly);

        /// <summary>
        /// CallerMemberName makes the compiler pass the name of the calling member when no key is
        /// given: dd() calls GetString() and so asks for the key "dd". Renaming an accessor
        /// therefore changes the key it reads, and passing an explicit key would bypass the name.
        /// </summary>
        private static string GetString([CallerMemberName] string key = null)
        {
            // The lookup runs on every call; nothing here keeps the returned text.
            return resourceManager.GetString(key);
        }

        /// <summary>
        /// Each accessor below stands for one resource entry: its method name has to equal an entry
        /// name in the resource, so adding a text means adding both an accessor and an entry under
        /// that same name.
        /// </summary>
        internal static string cp() { return GetString(); }
        internal static string dc() { return GetString(); }
        internal static string dd() { return GetString(); }
        internal static string de() { return GetString(); }
        internal static string df() { return GetString(); }
        internal static string dg() { return GetString(); }
        internal static string dh() { return GetString(); }
        internal static string di() { return GetString(); }
        internal static string dj() { return GetString(); }
        internal static string dk() { return GetString(); }
        internal static string dl() { return GetString(); }
        internal static string dm() { return GetString(); }
        internal static string dn() { return GetString(); }
        internal static string dp() { return GetString(); }
        internal static string dq() { return GetString(); }
        internal static string dr() { return GetString(); }
        internal static string ds() { return GetString(); }
        internal static string dt() { return GetString(); }
        internal static string du() { return GetString(); }
        internal static string dv() { return GetString(); }
        internal static string dw() { return GetString(); }
        internal static string dx() { return GetString(); }
        internal static string dy() { return GetString(); }
        internal static string dz() { return GetString(); }
        internal static string ea() { return GetString(); }
        internal static string eb() { return GetString(); }
        internal static string ec() { return GetString(); }
        internal static string ed() { return GetString(); }
        internal static string ee() { return GetString(); }
        internal static string ef() { return GetString(); }
        internal static string eg() { return GetString(); }
        internal static string eh() { return GetString(); }
        internal static string ei() { return GetString(); }
        internal static string ej() { return GetString(); }
        internal static string el() { return GetString(); }
        internal static string em() { return GetString(); }
        internal static string en() { return GetString(); }
        internal static string et() { return GetString(); }
        internal static string eu() { return GetString(); }
        internal static string ev() { return GetString(); }
        internal static string ew() { return GetString(); }
        internal static string ex() { return GetString(); }
        internal static string ey() { return GetString(); }
        internal static string ez() { return GetString(); }
        internal static string fa() { return GetString(); }
        internal static string fb() { return GetString(); }
        internal static string fc() { return GetString(); }
        internal static string fd() { return GetString(); }
        internal static string fe() { return GetString(); }
        internal static string ff() { return GetString(); }
        internal static string fj() { return GetString(); }
        internal static string fk() { return GetString(); }
        internal static string fl() { return GetString(); }
        internal static string fm() { return GetString(); }
        internal static string fn() { return GetString(); }
        internal static string fo() { return GetString(); }
        internal static string fp() { return GetString(); }
        internal static string fq() { return GetString(); }
        internal static string fr() { return GetString(); }
        internal static string fs() { return GetString(); }
        internal static string ft() { return GetString(); }
        internal static string fu() { return GetString(); }
        internal static string fv() { return GetString(); }
        internal static string fw() { return GetString(); }
        internal static string fx() { return GetString(); }
        internal static string fy() { return GetString(); }
        internal static string fz() { return GetString(); }
        internal static string ga() { return GetString(); }
        internal static string gb() { return GetString(); }
        internal static string gc() { return GetString(); }
        internal static string gd() { return GetString(); }
        internal static string gf() { return GetString(); }
        internal static string gg() { return GetString(); }
        internal static string gh() { return GetString(); }
        internal static string gi() { return GetString(); }
        internal static string gj() { return GetString(); }
        internal static string gk() { return GetString(); }
        /// <summary>
        /// The gaps in the sequence of names do not matter to the lookup, since each key comes only
        /// from its own method's name.
        /// </summary>
        internal static string gl() { return GetString(); }
    }
}

namespace TelriVik
{
    /// <summary>
    /// The same table under the name that the launchers in namespace TelriVik use.
    /// </summary>
    class ResourceStrings : AppLaunch.LauncherStrings
    {
    }
}
