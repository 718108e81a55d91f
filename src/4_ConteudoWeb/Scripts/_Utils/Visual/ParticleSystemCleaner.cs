using UnityEngine;

namespace EduUtils.Visual
{
    // Destroys its effect once the ParticleSystem is done (or after defaultTime when it has none) and says so.
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        public float defaultTime = 1f;
        ParticleSystem system;
        float startTime;

        void Start()
        {
            system = GetComponentInChildren<ParticleSystem>();
            startTime = Time.time;
        }

        void Update()
        {
            bool done = system != null ? !system.isPlaying : Time.time - startTime >= defaultTime;
            if (done)
            {
                raiseDone();
                Destroy(gameObject);
                enabled = false;
            }
        }
    }
}
