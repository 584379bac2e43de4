/*
 * Lazily created shared instance with no state of its own; the public constructor still allows
 * separate instances.
 */
namespace Shared{
    public class SamplingManager{

        private static SamplingManager instance;
        public SamplingManager (){}

        public static SamplingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SamplingManager();
                }
                return instance;
            }
        }

    }
}
