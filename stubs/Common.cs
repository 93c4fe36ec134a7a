// Stand-in for Common's Crypto class, a library that can't be had here. The program only declares
// a field of this type and never calls it, so it has no members.
namespace Common
{
    public class Crypto
    {
    }
}
