// Stand-in for the 7-Zip LZMA SDK: the coder property ids type that src/SevenZip's interfaces name (no coder is used).
namespace SevenZip
{
    public enum CoderPropID { }
}
