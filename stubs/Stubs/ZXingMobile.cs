// Stand-in for ZXing.Net.Mobile's scanner (a device's camera, not served here); ZXing.Result and
// BarcodeFormat come from the served ZXing.Net. The scanned text comes from Answer: the host's input
// by default, a test's own answers otherwise.
using System;
using System.Collections.Generic;
using System.Text;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }

    public class MobileBarcodeScanner
    {
        private volatile bool _cancelled;

        /// <summary>Question in, scanned text out; by default prints the question and reads a line of Console.In.</summary>
        public static Func<string, string> Answer { get; set; } = question =>
        {
            Console.WriteLine(question);
            return Console.In.ReadLine();
        };

        /// <summary>
        /// Host hook: called when a scanner screen closes, so the host can bring the screen below
        /// back (its view appears again).
        /// </summary>
        public static Action ScannerClosed { get; set; }

        public bool UseCustomOverlay { get; set; }

        /// <summary>
        /// Scans until Cancel is called (usually from the handler) or the answer is empty; each
        /// non-empty answer is handed to the handler as a Result of the first possible format
        /// (QR_CODE when none is given). Returns when the scanner closes.
        /// </summary>
        public void ScanContinuously(MobileBarcodeScanningOptions options, Action<Result> scanHandler)
        {
            _cancelled = false;
            var format = options?.PossibleFormats != null && options.PossibleFormats.Count > 0 ? options.PossibleFormats[0] : BarcodeFormat.QR_CODE;
            while (!_cancelled)
            {
                var text = Answer($"[scanner] scan a {format} code: its text (empty = close the scanner)");
                if (string.IsNullOrEmpty(text))
                    break;
                scanHandler(new Result(text, Encoding.UTF8.GetBytes(text), new ResultPoint[0], format));
            }
            _cancelled = true;
            ScannerClosed?.Invoke();
        }

        public void Cancel() => _cancelled = true;
    }
}
