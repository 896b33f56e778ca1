using System;

using Garrimex.Asyncapi.Messages;

using WinGuiV5;

namespace WinGuiV5.ZenlavoModel
{
  /// <summary>
  /// Vastuu oikean versio-nimikkeen käytöstä.
  /// </summary>
  public class TheVersion
  {
    /// <summary>
    /// Version numero käytännössä.
    /// </summary>
    Garrimex.Asyncapi.Messages.VersionNumber internalVersion;

    /// <summary>
    /// Pääversio.
    /// </summary>
    public uint MajorNumber
    {
      get { return internalVersion.MajorNumber; }
    }

    /// <summary>
    /// Aliversio.
    /// </summary>
    public uint MinorNumber
    {
      get { return internalVersion.MinorNumber; }
    }

    /// <summary>
    /// Jokin rakennus. ;)
    /// </summary>
    public uint BuildNumber
    {
      get { return internalVersion.BuildNumber; }
    }

    /// <summary>
    /// Fourth component of the wrapped version number, exposed alongside major, minor and build.
    /// </summary>
    public uint CoreNumber
    {
      get { return internalVersion.CoreNumber; }
    }

    /// <summary>
    /// Normi vakioalustus.
    /// @params version <see cref="Garrimex.Asyncapi.Messages.VersionNumber"/>
    /// </summary>
    public TheVersion(Garrimex.Asyncapi.Messages.VersionNumber version)
    {
      internalVersion = version;
    }

    /// <summary>
    /// Antaa todelliset versionumerot.
    /// </summary>
    public Garrimex.Asyncapi.Messages.VersionNumber GetVersionCareful()
    {
      return internalVersion;
    }

    /// <summary>
    /// Vertaa kahta merkkijonomuotoista versionumeroa keskenään.
    /// </summary>
    /// <param name="ver1">Ensimmäinen verrattava versio. Ei null.</param>
    /// <param name="ver2">Toinen verrattava versio. Ei null.</param>
    /// <returns>
    /// 0 jos molemmat vastaavat samaa versionumeroa
    /// luku &lt; 0, jos ver2 on uudempi kuin ver1
    /// luku &gt; 0, jos ver1 on uudempi kuin ver2
    /// </returns>
    public static int CompareVersions(string ver1, string ver2)
    {
      // System.Version accepts two to four dot-separated numeric parts; null throws
      // ArgumentNullException and other malformed text throws ArgumentException, FormatException
      // or OverflowException, so callers must pass well-formed strings.
      var ver1clr = new System.Version(ver1);
      var ver2clr = new System.Version(ver2);

      // Missing parts count as lower than present ones, so "1.2" compares below "1.2.0"; the
      // result sign follows the returns summary above.
      return ver1clr.CompareTo(ver2clr);
    }

    public override string ToString()
    {
      // Formatting is delegated to the message library's strict string form rather than to
      // System.Version.
      return Garrimex.Asyncapi.Messages.ExtensionMethods.ToStrictstring(internalVersion);
    }
  }
}
