// Stand-in for the Windows registry library: it hands each call on to Microsoft.Win32.Registry,
// which Mono keeps in files under ~/.mono/registry.
using Microsoft.Win32;
namespace Registry
{
    public class Registry
    {
        private RegistryKey root;
        /// <summary>
        /// hive is the Windows handle of the root key: 2147483649 is HKEY_CURRENT_USER.
        /// </summary>
        public void RootKey(uint hive)
        {
            root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)hive), RegistryView.Default);
        }
        /// <summary>
        /// Throws when the key does not exist; a missing value is null.
        /// </summary>
        public object GetValue(string subKey, string name)
        {
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                if (key == null)
                {
                    throw new System.ArgumentException("The registry key " + subKey + " does not exist.");
                }
                return key.GetValue(name);
            }
        }
        public void SetStringValue(string subKey, string name, string value)
        {
            SetValue(subKey, name, value, RegistryValueKind.String);
        }
        public void SetDWordValue(string subKey, string name, int value)
        {
            SetValue(subKey, name, value, RegistryValueKind.DWord);
        }
        private void SetValue(string subKey, string name, object value, RegistryValueKind kind)
        {
            using (RegistryKey key = root.CreateSubKey(subKey))
            {
                key.SetValue(name, value, kind);
            }
        }
        public void CreateSubKey(string parent, string name)
        {
            root.CreateSubKey(parent == "" ? name : parent + "\\" + name).Close();
        }
        /// <summary>
        /// Like Windows, the registry refuses to delete a key that still has subkeys.
        /// </summary>
        public void DeleteSubKey(string parent, string name)
        {
            using (RegistryKey key = root.OpenSubKey(parent, true))
            {
                key.DeleteSubKey(name);
            }
        }
    }
}
