/*
 * Starts a ModbusSlave on a loopback port serving SIAF.registers, optionally with text replaced,
 * and runs DogTags identification against it. Identify collects the progress messages and blocks
 * until IdentifyCompleted sets a ManualResetEventSlim or 30 seconds pass. It then returns the
 * messages, the completion event and the DogTags used. The tests cover success, an unknown model,
 * a wrong password, reuse of one DogTags instance, and a listener that never answers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dalnonia.SICom.App.Engine;
using RelaySlave;
using Xunit;

// DogTags and the engine poll in busy loops and time their replies: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engine.Tests
{
    /// <summary>
    /// Identification through DogTags over TCP against the relay stand-in, as
    /// DogTagsWindowViewModel starts it.
    /// </summary>
    public class DogTagsTests
    {
        internal const string Culture = "en-US";
        // KeyWindowViewModel.PasswordFormatted: the password padded with NUL to the encrypted length.
        internal static readonly string Password = "1234".PadRight(8, (char)0);
        /// <summary>
        /// The same GUID as MainModuleTests.DefaultFlavour, written in lower case.
        /// </summary>
        internal static readonly Guid Flavour = new Guid("aef24998-a975-41df-b58f-c70004e9cb6b");

        /// <summary>
        /// The sample image with each given (old, new) text replaced.
        /// </summary>
        internal static RegisterImage LoadImage(params Tuple<string, string>[] changes)
        {
            string image = File.ReadAllText("SIAF.registers");
            foreach (var change in changes)
            {
                // Each old text must occur in the image, so a change that matches nothing fails
                // instead of serving the image unchanged; Replace then changes every occurrence.
                Assert.Contains(change.Item1, image);
                image = image.Replace(change.Item1, change.Item2);
            }
            // The edited text goes to a new temporary file that RegisterImage.Load reads; the file
            // is left in place.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, image);
            return RegisterImage.Load(path);
        }

        /// <summary>
        /// The stand-in on a free loopback port, serving the image.
        /// </summary>
        internal static ModbusSlave StartRelay(RegisterImage image)
        {
            var slave = new ModbusSlave(image, 0);
            slave.Start();
            return slave;
        }

        /// <summary>
        /// Messages is locked while it is added to, because ProgressChanged may be raised on a
        /// thread other than the test's.
        /// </summary>
        internal class Result
        {
            public DogTagsCompletedEventArgs Completed;
            public List<DogTagsProgressChangedEventArgs> Messages = new List<DogTagsProgressChangedEventArgs>();
            public DogTags DogTags;
        }

        internal static Result Identify(int port, string password = null, DogTags dogTags = null)
        {
            var result = new Result();
            var done = new ManualResetEventSlim();
            // A DogTags that is passed in is reused as is, and password is then ignored; otherwise
            // one is built for Flavour and Culture with the given or the default password.
            result.DogTags = dogTags ?? new DogTags(Flavour, password ?? Password, Culture, false, null, true);
            result.DogTags.ProgressChanged += e => { lock (result.Messages) result.Messages.Add((DogTagsProgressChangedEventArgs)e); };
            result.DogTags.IdentifyCompleted += (s, e) => { result.Completed = e; done.Set(); };
            // Starts identification without blocking; only IdentifyCompleted sets done.
            result.DogTags.DogTagsAsync("127.0.0.1", port, "1", 1000, Guid.NewGuid().ToString());
            Assert.True(done.Wait(30000), "identification did not complete");
            return result;
        }

        [Fact]
        public void IdentifiesTheRelay()
        {
            using (var relay = StartRelay(LoadImage()))
            {
                var result = Identify(relay.Port);

                // The joined progress messages become the failure text, so a failed identification
                // shows why it failed.
                Assert.True(result.Completed.IsFinishSuccessful, string.Join(" | ", result.Messages.Select(x => x.Message)));
                Assert.Equal("SIAF", result.Completed.Equipment);
                Assert.Equal("A1", result.Completed.Model);
                Assert.NotNull(result.Completed.EquipmentVersionId);
                Assert.Equal(1, result.DogTags.IdentificationType);
                Assert.False(result.DogTags.WifiTypeDirty);
            }
        }

        [Fact]
        public void AnUnknownModelIsNotSupported()
        {
            // Replacing the quoted model name makes the relay report a model that the database
            // does not list.
            using (var relay = StartRelay(LoadImage(Tuple.Create("\"SIAFA1\"", "\"XYZWA1\""))))
            {
                var result = Identify(relay.Port);

                Assert.False(result.Completed.IsFinishSuccessful);
                Assert.Contains(result.Messages, x => x.Error && x.Message == "Equipment not supported.");
            }
        }

        [Fact]
        public void ASecondIdentificationDoesNotReportTheFirstOnesResult()
        {
            DogTags dogTags;
            using (var relay = StartRelay(LoadImage()))
            {
                var first = Identify(relay.Port);
                Assert.True(first.Completed.IsFinishSuccessful);
                dogTags = first.DogTags;
            }
            using (var relay = StartRelay(LoadImage(Tuple.Create("\"SIAFA1\"", "\"XYZWA1\""))))
            {
                // The first run's DogTags is reused against a relay with an unknown model; a null
                // EquipmentVersionId shows that the first run's version is not reported again.
                var second = Identify(relay.Port, null, dogTags);

                Assert.False(second.Completed.IsFinishSuccessful);
                Assert.Null(second.Completed.EquipmentVersionId);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // The relay refuses both session writes (plain, then encrypted) with another password.
            using (var relay = StartRelay(LoadImage()))
            {
                // Padded to eight characters like Password, so only the digits differ.
                var result = Identify(relay.Port, "9999".PadRight(8, (char)0));

                Assert.False(result.Completed.IsFinishSuccessful);
                Assert.Contains(result.Messages, x => x.Error && x.Message == "Wrong password.");
            }
        }

        [Fact]
        public void ARelayThatDoesNotAnswerEndsIdentification()
        {
            // Port 0 picks a free port. The listener never accepts or answers, so the connection
            // waits in its backlog and no reply comes.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var result = Identify(((IPEndPoint)listener.LocalEndpoint).Port);

                Assert.False(result.Completed.IsFinishSuccessful);
                Assert.Contains(result.Messages, x => x.Error);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
