// Stand-in for the maker's WAFramework library: the component and preset types that the
// converters and the delete box read.
using System.Collections.Generic;

namespace WAFramework
{
    /// <summary>
    /// The base of the after-save step components.
    /// </summary>
    public abstract class Component
    {
    }

    public enum Semantics
    {
        SAVE
    }

    public class Metadata
    {
        public string Name { get; set; }
    }

    public class Preset
    {
        public Metadata Metadata { get; set; } = new Metadata();

        public string Name
        {
            get { return Metadata.Name; }
        }

        public Dictionary<Semantics, List<Preset>> References { get; set; }
    }
}
