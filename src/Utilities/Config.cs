using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Utilities
{
    public class Config
    {
        // Products.txt holds one product a line: its name and its branch, separated by ';'.
        public List<Package> GetProducts()
        {
            return File.ReadAllLines(Path.Combine(ProgramFolders.CommonApplicationData, "Products.txt"))
                .Select(l => l.Split(';'))
                .Select(p => new Package(p[0], p[1]))
                .ToList();
        }
    }
}
