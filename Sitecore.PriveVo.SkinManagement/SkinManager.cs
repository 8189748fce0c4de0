/*
 * Loads a skin's styles and icon paths into two shared static dictionaries, taken either from the
 * running assembly or from assembly bytes supplied at runtime. Both load paths point the style
 * dictionary at Styles/DefaultStyles.xaml inside the chosen assembly, then read
 * Styles/IconMappings.xml from that same assembly to add icon keys mapped to resource paths. The
 * icon dictionary keeps existing keys, so loading a second skin does not replace earlier icon
 * entries.
 */
#region

using System;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Windows.Resources;
using System.Xml.Linq;

#endregion

namespace Sitecore.PriveVo.SkinManagement
{
  public class SkinManager
  {
    #region Fields

    private static ResourceDictionary userSkin = new ResourceDictionary();
    private static ResourceDictionary icons = new ResourceDictionary();

    #endregion

    #region Properties

    public static ResourceDictionary UserSkin
    {
      get
      {
        return userSkin;
      }
    }

    public static ResourceDictionary Icons
    {
      get
      {
        return icons;
      }
    }

    #endregion

    #region Methods

    public static void LoadDefaultSkin()
    {
      AssemblyName name = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
      UserSkin.Source = new Uri(String.Format("/{0};component/Styles/DefaultStyles.xaml", name.Name), UriKind.Relative);
      LoadIcons(name.Name);
    }

    public static void LoadSkin(byte[] assembly)
    {
      AssemblyPart part = new AssemblyPart();
      Assembly skinAssembly = part.Load(new MemoryStream(assembly));

      AssemblyName name = new AssemblyName(skinAssembly.FullName);

      Application.LoadComponent(UserSkin, new Uri(String.Format("/{0};component/Styles/DefaultStyles.xaml", name.Name), UriKind.Relative));
      LoadIcons(name.Name);
    }

    private static void LoadIcons(string assemblyName)
    {
      StreamResourceInfo resourceInfo = Application.GetResourceStream(new Uri(String.Format("/{0};component/Styles/IconMappings.xml", assemblyName), UriKind.Relative));

      using (StreamReader reader = new StreamReader(resourceInfo.Stream))
      {
        XDocument xmlDoc = XDocument.Parse(reader.ReadToEnd());
        if (xmlDoc.Root != null)
        {
          XAttribute attr;
          foreach (var element in xmlDoc.Root.Descendants("Icon"))
          {
            attr = element.Attribute("Key");
            if (attr != null)
            {
              var key = attr.Value;
              // Empty keys are skipped and the first mapping for a key wins; with two Icon
              // elements keyed "Save", only the first Value is stored.
              if (!string.IsNullOrEmpty(key) && !Icons.Contains(key))
              {
                attr = element.Attribute("Value");
                if (attr != null)
                  Icons.Add(key, String.Format("/{0};component/Styles/Icons/{1}", assemblyName, attr.Value));
              }
            }
          }
        }
      }
    }

    #endregion
  }
}
