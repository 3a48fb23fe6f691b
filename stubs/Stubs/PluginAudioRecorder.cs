// Stand-in for Plugin.AudioRecorder (a device's microphone, not served here). What was "recorded"
// is a file that Answer names when the recording stops: the host's input by default, a test's own
// answers otherwise; an empty answer means nothing was recorded.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.AudioRecorder
{
    public class AudioRecorderService
    {
        private TaskCompletionSource<string> _recording;

        /// <summary>Question in, file path out; by default prints the question and reads a line of Console.In.</summary>
        public static Func<string, string> Answer { get; set; } = question =>
        {
            Console.WriteLine(question);
            return Console.In.ReadLine();
        };

        /// <summary>Where the recording is written; a file in the temporary folder when not set.</summary>
        public string FilePath { get; set; }

        public bool IsRecording { get; private set; }

        /// <summary>Raised when a recording stops, with its file path (null if nothing was recorded).</summary>
        public event EventHandler<string> AudioInputReceived;

        /// <summary>
        /// Starts recording. The returned task gives the task of the recording, which completes
        /// with the recorded file's path (or null) when StopRecording is called.
        /// </summary>
        public Task<Task<string>> StartRecording()
        {
            if (!IsRecording)
            {
                _recording = new TaskCompletionSource<string>();
                IsRecording = true;
                Console.WriteLine("[recorder] recording");
            }
            return Task.FromResult(_recording.Task);
        }

        public Task StopRecording()
        {
            if (!IsRecording)
                return Task.CompletedTask;
            IsRecording = false;

            string result = null;
            var source = Answer("[recorder] stopped: path of the recorded audio file (empty = nothing recorded)")?.Trim();
            if (!string.IsNullOrEmpty(source) && File.Exists(source))
            {
                result = GetAudioFilePath();
                var folder = Path.GetDirectoryName(result);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(result), StringComparison.Ordinal))
                    File.Copy(source, result, true);
            }
            else if (!string.IsNullOrEmpty(source))
            {
                Console.WriteLine($"  (no such file: {source})");
            }

            AudioInputReceived?.Invoke(this, result);
            _recording.TrySetResult(result);
            return Task.CompletedTask;
        }

        /// <summary>The path the recording is written to.</summary>
        public string GetAudioFilePath() => FilePath ?? Path.Combine(Path.GetTempPath(), "ARS_recording.wav");
    }
}
