// Replacement of the SpriterDotNet library, which no registry serves: a parsed Spriter project and
// the call that readies one that was loaded from a stored asset.
using System;

namespace SpriterDotNet
{
    // A parsed Spriter project.
    [Serializable]
    public class Spriter
    {
        public SpriterEntity[] Entities;
    }

    [Serializable]
    public class SpriterEntity
    {
        public string Name;

        // Not kept by a stored asset.
        [NonSerialized]
        public Spriter Spriter;
    }

    public static class SpriterParser
    {
        // Restores what a stored asset does not keep: each entity's link back to its Spriter.
        public static void Init(Spriter spriter)
        {
            foreach (SpriterEntity entity in spriter.Entities)
            {
                entity.Spriter = spriter;
            }
        }
    }
}
