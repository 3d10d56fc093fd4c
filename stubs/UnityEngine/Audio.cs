// Stand-in for the Unity engine's audio and camera devices: AudioSource (logs what it plays), AudioClip, a Microphone fed from the WAV file the host names, two blank webcams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0 : samples / (float)frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) { return Create(name, lengthSamples, channels, frequency, stream); }

        /// <summary>Reads from the offset on; the read wraps round to the clip's start.</summary>
        public bool GetData(float[] buffer, int offsetSamples) { return Copy(buffer, offsetSamples, false); }
        public bool SetData(float[] buffer, int offsetSamples) { return Copy(buffer, offsetSamples, true); }

        bool Copy(float[] buffer, int offsetSamples, bool write)
        {
            if (data.Length == 0) return false;
            int at = ((offsetSamples * channels) % data.Length + data.Length) % data.Length;
            for (int done = 0, n; done < buffer.Length; done += n, at = 0)
            {
                n = Math.Min(buffer.Length - done, data.Length - at);
                if (write) Array.Copy(buffer, done, data, at, n); else Array.Copy(data, at, buffer, done, n);
            }
            return true;
        }
        internal float Peak() { return data.Length == 0 ? 0 : data.Max(Math.Abs); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        float Elapsed { get { return (Time.unscaledTime - startTime) * pitch; } }
        public bool isPlaying { get { return playing && clip != null && (loop || Elapsed < clip.length); } }
        public float time { get { return clip == null || clip.length == 0 ? 0 : Elapsed % clip.length; } }

        public void Play()
        {
            playing = true;
            startTime = Time.unscaledTime;
            Log(clip);
        }
        public void Stop() { playing = false; }

        void Log(AudioClip c)
        {
            if (c == null) return;
            Debug.Log("[audio] " + name + " plays " + c.name + " (" + c.length.ToString("0.00") + " s, peak " + c.Peak().ToString("0.00")
                + (mute || volume == 0 ? ", muted" : "") + (pitch != 1 ? ", pitch " + pitch.ToString("0.0") : "") + ")");
        }

        /// <summary>The samples being played now, at the source's volume (mute only keeps them from the speaker); silence when stopped.</summary>
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying) return;
            int position = (int)(time * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int s = position - samples.Length + i;
                samples[i] = clip.data[((s * clip.channels + channel) % clip.data.Length + clip.data.Length) % clip.data.Length] * volume;
            }
        }
    }

    public static class Microphone
    {
        // One device: every recording hears the same sound at the same time. The device counts the
        // samples it has recorded since it was opened; a looping clip is a ring over that count
        // (sample k at k modulo its length), a one-shot clip holds the samples from its Start on.
        // GetPosition is that count, so it points into every looping clip (reads wrap).
        class Recording { public AudioClip clip; public bool loop; public long first; }
        static List<Recording> recordings = new List<Recording>();
        static float[] source;
        static int sourceRate, rate;
        static long count, heard;

        public static string[] devices { get { return new[] { "Built-in Microphone" }; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (source == null) Load();
            bool opening = recordings.Count == 0;
            if (opening) { count = 0; rate = frequency; }
            var r = new Recording { clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false), loop = loop, first = count };
            recordings.Add(r);
            if (opening) Record(1); // the first sample arrives at once: GetPosition is above 0 after Start
            return r.clip;
        }
        public static void End(string deviceName) { recordings.Clear(); }
        public static int GetPosition(string deviceName) { return recordings.Count == 0 ? 0 : (int)count; }

        internal static void Tick()
        {
            if (recordings.Count > 0) Record((int)Math.Round(Player.frameTime * rate));
        }

        /// <summary>The WAV goes on while the microphone records, from where it was; silence after its end.</summary>
        static void Record(int samples)
        {
            foreach (Recording r in recordings.ToArray())
                for (int i = 0; i < samples; i++)
                {
                    long at = r.loop ? (count + i) % r.clip.samples : count + i - r.first;
                    if (at >= r.clip.samples) { recordings.Remove(r); break; }
                    long s = (heard + i) * sourceRate / rate;
                    r.clip.data[at] = s < source.Length ? source[s] : 0f;
                }
            count += samples;
            heard += samples;
        }

        /// <summary>Reads the host's WAV file (PCM 16-bit, channels mixed down); without one the microphone hears silence.</summary>
        static void Load()
        {
            source = new float[0];
            sourceRate = 44100;
            if (string.IsNullOrEmpty(Player.microphoneWav)) return;
            byte[] b = File.ReadAllBytes(Player.microphoneWav);
            int channels = 1, bits = 16;
            for (int p = 12; p + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
                int size = BitConverter.ToInt32(b, p + 4);
                if (id == "fmt ") { channels = BitConverter.ToInt16(b, p + 10); sourceRate = BitConverter.ToInt32(b, p + 12); bits = BitConverter.ToInt16(b, p + 22); }
                if (id == "data" && bits == 16)
                {
                    int frames = Math.Min(size, b.Length - p - 8) / (2 * channels);
                    source = new float[frames];
                    for (int f = 0; f < frames; f++)
                        for (int c = 0; c < channels; c++) source[f] += BitConverter.ToInt16(b, p + 8 + (f * channels + c) * 2) / 32768f / channels;
                }
                p += 8 + size + (size & 1);
            }
        }

        internal static void Reset() { recordings.Clear(); source = null; heard = 0; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>How many of the two cameras the device reports (a test sets 0 for a device without a camera).</summary>
        public static int deviceCount = 2;
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Back Camera" }, new WebCamDevice { name = "Front Camera" } }.Take(deviceCount).ToArray(); } }
        public string deviceName = "";
        public bool isPlaying { get; private set; }
        public WebCamTexture() { width = 640; height = 480; }
        public void Play() { isPlaying = true; Debug.Log("[camera] " + (deviceName == "" && deviceCount > 0 ? devices[0].name : deviceName) + " plays"); }
        public void Stop() { isPlaying = false; Debug.Log("[camera] " + (deviceName == "" && deviceCount > 0 ? devices[0].name : deviceName) + " stops"); }
    }
}
