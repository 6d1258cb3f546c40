/*
 * Keeps a SpamDetector's six knowledge bases as text files in one directory and connects them to
 * the detector. Load opens every file for reading, creating absent ones empty, and hands all six
 * streams to the detector. Save rewrites only the four word and pattern files, because fed content
 * is appended straight to the two content files by FeedGoodContent and FeedBadContent. Detect only
 * forwards, so Load should run first for detection to see stored data.
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Alrivel.Menhir.Net
{
    public class SpamProcessor
    {
        private const string GoodWordsBaseName = "spam-good-words-base.txt";
        private const string BadWordsBaseName = "spam-bad-words-base.txt";
        private const string GoodPatternsBaseName = "spam-good-patterns-base.txt";
        private const string BadPatternsBaseName = "spam-bad-patterns-base.txt";
        private const string GoodContentBaseName = "spam-good-content-base.txt";
        private const string BadContentBaseName = "spam-bad-content-base.txt";

        private readonly string _baseDirectory;
        private readonly SpamDetector _detector = new SpamDetector();

        /// <summary>
        /// Checks the argument with Assertor.CheckArgumentEmpty before storing it; all six paths
        /// derive from it.
        /// </summary>
        public SpamProcessor(string baseDirectory)
        {
            Assertor.CheckArgumentEmpty(nameof(baseDirectory), baseDirectory);
            _baseDirectory = baseDirectory;
        }

        /// <summary>
        /// The directory to store the base.
        /// </summary>
        public string BaseDirectory => _baseDirectory;

        public string GoodWordsBasePath => Path.Combine(_baseDirectory, GoodWordsBaseName);

        public string BadWordsBasePath => Path.Combine(_baseDirectory, BadWordsBaseName);

        public string GoodPatternsBasePath => Path.Combine(_baseDirectory, GoodPatternsBaseName);

        public string BadPatternsBasePath => Path.Combine(_baseDirectory, BadPatternsBaseName);

        public string GoodContentBasePath => Path.Combine(_baseDirectory, GoodContentBaseName);

        public string BadContentBasePath => Path.Combine(_baseDirectory, BadContentBaseName);

        /// <summary>
        /// These expose the detector's own lists, not copies: edits reach the files on Save, and
        /// Save also rebuilds the detector's regexes so pattern edits then take effect in Detect.
        /// </summary>
        public List<string> BadPatterns => _detector.BadPatterns;

        public List<string> GoodPatterns => _detector.GoodPatterns;

        public List<string> BadWords => _detector.BadWords;

        public List<string> GoodWords => _detector.GoodWords;

        public void Load(CancellationToken cancellationToken)
        {
            // Creating the directory lets OpenOrCreate make absent files instead of failing, so a
            // first run loads empty bases.
            IOManager.EnsureDirectoryExists(_baseDirectory);
            using (FileStream goodWordsStream = File.Open(GoodWordsBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            using (FileStream badWordsStream = File.Open(BadWordsBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            using (FileStream goodPatternsStream = File.Open(GoodPatternsBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            using (FileStream badPatternsStream = File.Open(BadPatternsBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            using (FileStream goodContentStream = File.Open(GoodContentBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            using (FileStream badContentStream = File.Open(BadContentBasePath, FileMode.OpenOrCreate, FileAccess.Read))
            {
                // If cancellation is requested midway, a word or pattern list may hold only the
                // lines read so far.
                _detector.Load(
                    goodWordsStream, badWordsStream,
                    goodPatternsStream, badPatternsStream,
                    goodContentStream, badContentStream,
                    cancellationToken);
            }
        }

        public void Save(CancellationToken cancellationToken)
        {
            IOManager.EnsureDirectoryExists(_baseDirectory);
            // FileMode.Create truncates each file first, so a cancelled Save leaves a file with
            // only the entries written before cancellation.
            using (FileStream goodWordsStream = File.Open(GoodWordsBasePath, FileMode.Create, FileAccess.Write))
            using (FileStream badWordsStream = File.Open(BadWordsBasePath, FileMode.Create, FileAccess.Write))
            using (FileStream goodPatternsStream = File.Open(GoodPatternsBasePath, FileMode.Create, FileAccess.Write))
            using (FileStream badPatternsStream = File.Open(BadPatternsBasePath, FileMode.Create, FileAccess.Write))
            {
                _detector.Save(goodWordsStream, badWordsStream, goodPatternsStream, badPatternsStream, cancellationToken);
            }
        }

        /// <summary>
        /// Deletes the files, then clears the detector's lists and content filter; a later Save
        /// writes empty word and pattern files.
        /// </summary>
        public void Reset()
        {
            IOManager.ForceDeleteFile(GoodWordsBasePath, false, 1);
            IOManager.ForceDeleteFile(BadWordsBasePath, false, 1);
            IOManager.ForceDeleteFile(GoodPatternsBasePath, false, 1);
            IOManager.ForceDeleteFile(BadPatternsBasePath, false, 1);
            IOManager.ForceDeleteFile(GoodContentBasePath, false, 1);
            IOManager.ForceDeleteFile(BadContentBasePath, false, 1);
            _detector.Reset();
        }

        /// <summary>
        /// Trains the good corpus and appends the text after a delimiter line to the good content
        /// file, so the next Load rebuilds it.
        /// </summary>
        public void FeedGoodContent(string content)
        {
            _detector.FeedGoodContent(content, GoodContentBasePath);
        }

        public void FeedBadContent(string content)
        {
            _detector.FeedBadContent(content, BadContentBasePath);
        }

        public DetectionResult Detect(string value, DetectionConfiguration config)
        {
            return _detector.Detect(value, config);
        }
    }
}
