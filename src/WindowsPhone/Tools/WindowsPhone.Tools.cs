/*
 * Takes a backslash-separated path apart into its last segment, that segment without its final
 * extension, and the final extension, then checks whether the extension is exactly "xap"; the
 * later helpers build on the first.
 */
using System;

namespace WindowsPhone.Tools
{
    public class FileOpration
    {
        public static string GetFileNameExtFromPath(string filePath)
        {
            
                string[] part = filePath.Split('\\');
                return part[part.Length - 1];
            
        }

        public static string GetFileNameFromPath(string filePath)
        {
            
                string[] part = GetFileNameExtFromPath(filePath).Split('.');
                string ret = "";
                // Rejoins all dot-parts but the last, so "a.b.xap" gives "a.b", while a name with
                // no dot gives "".
                for (int i = 0; i < part.Length - 1; ++i)
                {
                    if (i > 0)
                        ret += ".";
                    ret += part[i];
                }
                return ret;
            
        }

        public static string GetFileExtFromPath(string filePath)
        {
            
                string[] part = GetFileNameExtFromPath(filePath).Split('.');
                // A name with no dot comes back whole as its own extension.
                return part[part.Length - 1];
            
        }

        public static bool IsXapFile(string filePath)
        {
            // The comparison is case-sensitive, so "XAP" does not match.
            if (GetFileExtFromPath(filePath) == "xap")
                return true;
            else
                return false;
        }
    }
}
