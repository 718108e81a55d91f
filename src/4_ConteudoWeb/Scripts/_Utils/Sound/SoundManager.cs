using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    // The game's sounds. Nothing is heard here: a sound that plays prints "[sound] <clip name>".
    public class SoundManager
    {
        static SoundManager instance;
        List<AudibleSound> sounds = new List<AudibleSound>();

        // Stops every sound and starts a new manager.
        public static void reset()
        {
            if (instance != null)
            {
                instance.StopAll();
            }
            instance = new SoundManager();
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        public SoundClip addSound(AudioClip clip, string channel)
        {
            return new SoundClip(this, clip);
        }

        public AudibleSound Play(SoundClip clip)
        {
            Debug.Log("[sound] " + (clip.clip != null ? clip.clip.name : ""));
            AudibleSound sound = new AudibleSound(clip);
            sounds.Add(sound);
            return sound;
        }

        public bool IsPlaying(SoundClip clip)
        {
            return sounds.Exists(s => s.clip == clip && s.isPlaying);
        }

        public void StopAll()
        {
            foreach (AudibleSound sound in sounds)
            {
                sound.Stop();
            }
            sounds.Clear();
        }
    }

    // A clip added to the manager.
    public class SoundClip
    {
        public AudioClip clip;
        SoundManager manager;

        public SoundClip(SoundManager manager, AudioClip clip)
        {
            this.manager = manager;
            this.clip = clip;
            RelativeVolume = 1;
        }

        public float RelativeVolume { get; set; }

        public AudibleSound Play()
        {
            return manager.Play(this);
        }
    }

    // One playing of a clip: it plays until stopped (nothing is heard here, so a clip has no length).
    public class AudibleSound
    {
        public SoundClip clip;
        bool stopped;

        public AudibleSound(SoundClip clip)
        {
            this.clip = clip;
        }

        public bool isPlaying
        {
            get { return !stopped; }
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}
