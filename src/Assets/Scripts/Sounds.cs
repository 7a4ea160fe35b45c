/*
 * Plays audio clips through one of four effect AudioSources, picked by priority, and sets their
 * volume along with a separate music source. Awake stores this instance in Library and caches each
 * child's source in static fields, so the static methods work only after Awake has run. Start then
 * applies the volumes from Main's settings. Volumes change only when ChangeVolume runs, so it must
 * be called again after those settings change.
 */
using System;
using UnityEngine;

namespace Assets.Scripts
{
    public class Sounds : MonoBehaviour
    {
        public enum SoundPriority
        {
            Minor,
            Standard,
            Important,
            Critical
        }

        private const string SoundsFolderPrefix = "Sounds/";
        public AudioClip[] TestSound;
        private const float SOUNDS_VOLUME_MULTIPLIER = 1;
        private const float MUSIC_VOLUME_MULTIPLIER = 1;

        public static Sounds Library;

        private static AudioSource SoundSourceCritical;
        private static AudioSource SoundSourceImportant;
        private static AudioSource SoundSourceStandard;
        private static AudioSource SoundSourceMinor;
        private static AudioSource SoundSourceMusic;

        public void Awake()
        {
            Library = this;

            // Each lookup needs a child with exactly this name that holds an AudioSource;
            // otherwise Find returns null and GetComponent throws.
            SoundSourceCritical = transform.Find("Critical").GetComponent<AudioSource>();
            SoundSourceImportant = transform.Find("Important").GetComponent<AudioSource>();
            SoundSourceStandard = transform.Find("Standard").GetComponent<AudioSource>();
            SoundSourceMinor = transform.Find("Minor").GetComponent<AudioSource>();
            SoundSourceMusic = transform.Find("Music").GetComponent<AudioSource>();
        }

        public void Start()
        {
            ChangeVolume();
        }

        public static void ChangeVolume()
        {
            //Set the sounds volume
            var fxVolume = (Main.SettingsSoundsMuted ? 0f : 1f) * SOUNDS_VOLUME_MULTIPLIER * Main.SettingsSoundsVolume;
            SoundSourceMinor.volume = fxVolume;
            SoundSourceStandard.volume = fxVolume;
            SoundSourceImportant.volume = fxVolume;
            SoundSourceCritical.volume = fxVolume;

            var musicVolume = (Main.SettingsMusicMuted ? 0f : 1f) * MUSIC_VOLUME_MULTIPLIER * Main.SettingsMusicVolume;
            SoundSourceMusic.volume = musicVolume;
        }

        public static void ResetSound()
        {
        }

        public static void PlaySound(AudioClip clip, SoundPriority priority)
        {
            // PlayOneShot lets clips overlap on one source, so each clip plays at its priority
            // source's volume; a value outside the four cases plays nothing.
            switch (priority)
            {
                case SoundPriority.Minor:
                    SoundSourceMinor.PlayOneShot(clip);
                    break;
                case SoundPriority.Standard:
                    SoundSourceStandard.PlayOneShot(clip);
                    break;
                case SoundPriority.Important:
                    SoundSourceImportant.PlayOneShot(clip);
                    break;
                case SoundPriority.Critical:
                    SoundSourceCritical.PlayOneShot(clip);
                    break;
            }
        }

        public static void PlaySound(AudioClip[] clipArray, SoundPriority priority)
        {
            // An empty array is logged instead of played.
            if (clipArray.Length > 0)
            {
                // Random.Range with ints excludes the upper bound, so for three clips the index is
                // 0, 1 or 2.
                PlaySound(clipArray[UnityEngine.Random.Range(0, clipArray.Length)], priority);
            }
            else
            {
                DebugGame.Log("No sounds in clip array. Better record some :)", false);
            }
        }
    }
}
