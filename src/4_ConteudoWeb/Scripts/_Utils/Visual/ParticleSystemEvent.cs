using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Visual
{
    // An effect that tells when it is done.
    public class ParticleSystemEvent : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;

        protected void raiseDone()
        {
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
        }
    }
}
