/*
 * Plays background music and sound effects through AudioSources added to the singleton's own
 * GameObject. Load creates one source per eAudio channel only once, and every play or option
 * method calls it first, so no setup call is needed. Clips are loaded by name through AssetFiles
 * on each play. The bgmOn and effOn flags set the mute state of sounds that are already playing
 * and of sounds started later.
 */
using UnityEngine;

// 배경음과 효과음. 채널마다 AudioSource 하나, 소리 파일은 AssetFiles 의 "Sound/<이름>.wav".
public class JukeBox : MonoSingleton<JukeBox>
{
    public enum eAudio
    {
        kBGM,
        kSFX_0,
        kSFX_1,
        kSFX_2,
        kSFX_3,
        /// <summary>
        /// kMax is not a channel. It is the channel count (5) and sizes the source array.
        /// </summary>
        kMax
    }

    AudioSource[] audioSources = null;
    /// <summary>
    /// This is the next channel Play uses. It cycles through kSFX_0 to kSFX_2, so kSFX_3 is only
    /// reached through PlayAudioSource.
    /// </summary>
    int nextEffect = (int)eAudio.kSFX_0;
    bool bgmOn = true;
    bool effOn = true;

    public void Load()
    {
        if (audioSources != null)
            return;

        audioSources = new AudioSource[(int)eAudio.kMax];
        for (int i = 0; i < audioSources.Length; i++)
            audioSources[i] = gameObject.AddComponent<AudioSource>();

        AssetObject.DontDestroyOnLoad(gameObject);
    }

    AudioClip LoadClip(string name)
    {
        return ScriptSingleton<AssetFiles>.Instant.LoadAsset("Sound/" + name + ".wav") as AudioClip;
    }

    void PlayChannel(int channel, string name, bool loop, float pitch, float volume)
    {
        Load();

        AudioSource source = audioSources[channel];
        // The channel's current sound is cut off. If the load fails, clip is set to null.
        source.Stop();
        source.clip = LoadClip(name);
        source.loop = loop;
        source.pitch = pitch;
        source.volume = volume;
        // Mute is read from the option flags at play time, so a sound started while its option is
        // off stays silent. Only channel 0 follows the BGM flag.
        source.mute = (channel == (int)eAudio.kBGM) ? !bgmOn : !effOn;
        source.Play();
    }

    // 효과음: kSFX_0 ~ kSFX_2 를 돌아가며 쓴다
    public void Play(string name, bool loop = false, float pitch = 1f)
    {
        PlayChannel(nextEffect, name, loop, pitch, 1f);

        nextEffect++;
        // Three calls use channels 1, 2 and 3, and the fourth wraps back to 1.
        if (nextEffect > (int)eAudio.kSFX_2)
            nextEffect = (int)eAudio.kSFX_0;
    }

    public void PlayAudioSource(string name, bool loop, float volume, int channel)
    {
        // channel is used directly as an array index, so it must be 0 to 4.
        PlayChannel(channel, name, loop, 1f, volume);
    }

    public void PlayBgm(string name, bool loop)
    {
        PlayChannel((int)eAudio.kBGM, name, loop, 1f, 1f);
    }

    public void StopBgm()
    {
        Load();
        audioSources[(int)eAudio.kBGM].Stop();
    }

    public void OptionBgm(bool on)
    {
        Load();
        bgmOn = on;
        audioSources[(int)eAudio.kBGM].mute = !on;
    }

    public void OptionEff(bool on)
    {
        Load();
        effOn = on;
        // The loop runs from kSFX_0 to the end of the array, so kSFX_3 is muted as well.
        for (int i = (int)eAudio.kSFX_0; i < audioSources.Length; i++)
            audioSources[i].mute = !on;
    }
}
