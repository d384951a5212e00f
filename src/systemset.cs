namespace allanor
{
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>Machine code and the stable picture names derived from an address.</summary>
    public class systemset
    {
        /// <summary>The processor id followed by the first disk's serial number (through WMI).</summary>
        public string getMNum()
        {
            string code = "";
            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor").Get())
            {
                code += mo["ProcessorId"];
            }
            foreach (ManagementObject mo in new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_DiskDrive").Get())
            {
                code += (mo["SerialNumber"] + "").Trim();
                break;
            }
            return code;
        }

        /// <summary>The same text always gives the same name: the MD5 of its UTF-8 bytes in hex.</summary>
        public string getRNum_tojpg(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s ?? "")))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
