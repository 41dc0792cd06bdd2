// Stand-in for Java.IO.File of Mono.Android (only the path of a directory is used).
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
        public override string ToString() => Path;
    }
}
