/*
 * Holds a product's name and branch, fixed at construction.
 */
namespace Utilities
{
    public class Package
    {
        public Package(string name, string branch)
        {
            Name = name;
            Branch = branch;
        }

        public string Name { get; }

        public string Branch { get; }
    }
}
