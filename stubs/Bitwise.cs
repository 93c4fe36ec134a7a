// Stand-in for Bitwise, a byte-handling library that can't be had here.
using System.Text;
namespace Bitwise
{
    public class Bitwise
    {
        /// <summary>
        /// The bytes of count characters of s from start.
        /// </summary>
        public byte[] StringToBytes(string s, int start, int count)
        {
            return Encoding.Default.GetBytes(s.ToCharArray(), start, count);
        }
    }
}
