/*
 * Checks FCClient's upload against a shell script named java, which the static constructor writes
 * into a temporary folder and puts first on PATH. Upload writes the lines the script will print
 * into the file to transfer, starts an upload with a TransferHook and polls until the hook reports
 * completion or error, or until about 10 s pass. Each test then checks the hook's status, percents
 * and error fields. The script leaves .args and .cwd files beside the transfer file, which the
 * success test reads back to check the command line and working folder, and it needs a Unix shell
 * with chmod, grep, yes and head.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ValnoVel;
using Xunit;

namespace SyvoRix.Tests
{
    /// <summary>
    /// FCClient runs `java -jar SolriNoCL.jar ...`. Here "java" is a small shell script put first on
    /// PATH: it records its arguments and working folder beside the file to transfer, writes 100 KB
    /// of warnings to standard error when the file has a WARNINGS line, prints that file's lines as
    /// the client's output, and exits 1 after an ERROR line.
    /// </summary>
    public class FCClientTests
    {
        /// <summary>
        /// There is one folder per test run; the N format gives 32 hex digits without dashes.
        /// </summary>
        static readonly string JavaDir = Path.Combine(Path.GetTempPath(), "fcclient-java-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// This runs once, before the class's first test, and the PATH change applies to the whole
        /// test process from then on.
        /// </summary>
        static FCClientTests()
        {
            Directory.CreateDirectory(JavaDir);
            string java = Path.Combine(JavaDir, "java");
            // The loop keeps the argument that follows -file as f. The 100 000 bytes sent to
            // standard error exceed a typical 64 KB Linux pipe buffer, so the script blocks there
            // unless standard error is read while the process runs.
            File.WriteAllText(java,
                "#!/bin/sh\n" +
                "for a in \"$@\"; do [ \"$prev\" = -file ] && f=$a; prev=$a; done\n" +
                "printf '%s\\n' \"$@\" > \"$f.args\"\n" +
                "pwd > \"$f.cwd\"\n" +
                "grep -q '^WARNINGS' \"$f\" && yes 'a warning' | head -c 100000 >&2\n" +
                "cat \"$f\"\n" +
                "grep -q '^ERROR' \"$f\" && exit 1\n" +
                "exit 0\n");
            // chmod is awaited so the script is executable before any test starts it.
            Process.Start("chmod", "+x \"" + java + "\"").WaitForExit();
            // Prepending puts this java ahead of any installed one.
            Environment.SetEnvironmentVariable("PATH", JavaDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        // A progress record of 29 tokens: token 3 the file name (quoted), 4 the file's percent, 14 the overall percent.
        const string ProgressRecord = "5000 5000 0 \"clip one.mxf\" 50 0 \"00:00:01\" \"00:00:01\" 5000 4.9 \"00:00:01\" 1000 1000 0.0 42 5000 5000 4.9 4.9 12000 10000 0 0 4 TRANSFERRING \"00:00:01\" 1000 1 1000";

        /// <summary>
        /// Polls 200 times at 50 ms, about 10 s, and stops early once the hook reports completion
        /// or error. The hook is returned either way, so a timeout shows up as failed asserts.
        /// </summary>
        static TransferHook Upload(string file, params string[] output)
        {
            // Each given line becomes one line the script prints as the tool's output.
            File.WriteAllLines(file, output);
            FCClient client = new FCClient("127.0.0.1");
            client.UserName = "user";
            // The password is set so the unparseable-line test can check that it does not appear
            // in the error message.
            client.Password = "secret";
            client.FileToTransfer = file;
            TransferHook hook = new TransferHook();
            client.Upload(hook);
            for (int i = 0; i < 200 && !hook.TransferComplete && !hook.TransferError; i++)
                Thread.Sleep(50);
            return hook;
        }

        static string NewFile()
        {
            // Each call gets its own folder, so the .args and .cwd files of different uploads do
            // not mix.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, "clip.txt");
        }

        [Fact]
        public void UploadRunsTheClientJarFromItsFolderAndReadsProgressUntilSuccess()
        {
            string file = NewFile();
            // Blank and whitespace-only lines sit between the status lines, and the upload still
            // succeeds. Tokens count from 0: token 3 is the quoted "clip one.mxf", whose space
            // stays inside it; token 4 is 50, token 14 is 42, and token 19, 12000, is the size of
            // all files.
            TransferHook hook = Upload(file, "WARNINGS", "INITIALIZING", "", "TRANSFERRING", "  ", ProgressRecord, "SUCCESS");
            Thread.Sleep(1000); // the client's thread ends after the tool's output ends

            Assert.True(hook.TransferComplete);
            Assert.False(hook.TransferError);
            Assert.Equal(TransferHook.SUCCESS, hook.StatusCode);
            Assert.Equal(42, hook.Percent);
            Assert.Equal(50, hook.CurrentPercent);
            Assert.Equal("clip one.mxf", hook.CurrentFilename);
            Assert.Equal(12000, hook.SizeAllFiles);

            string[] args = File.ReadAllLines(file + ".args");
            // The first eight arguments are fixed, while -mode and -connecttimeoutsec are found by
            // name because only their values are checked.
            Assert.Equal(new[] { "-jar", "SolriNoCL.jar", "-host", "127.0.0.1", "-port", "21", "-file", file }, args.Take(8).ToArray());
            Assert.Equal("UDP", args[Array.IndexOf(args, "-mode") + 1]);
            Assert.Equal("30", args[Array.IndexOf(args, "-connecttimeoutsec") + 1]);
            // pwd prints no trailing separator, so the separator is trimmed from the base
            // directory before comparing.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), File.ReadAllText(file + ".cwd").Trim()); // where ValnoVel.dll and SolriNoCL.jar lie
        }

        [Fact]
        public void ErrorLineReportsAFailedTransfer()
        {
            // The ERROR line makes the script exit with 1.
            TransferHook hook = Upload(NewFile(), "INITIALIZING", "ERROR");

            Assert.True(hook.TransferError);
            Assert.False(hook.TransferComplete);
            Assert.Equal(TransferHook.ERROR, hook.StatusCode);
        }

        [Fact]
        public void OutputEndingWithoutSuccessIsAFailedTransfer()
        {
            // The record still sets Percent to 42 before the output ends without a SUCCESS line.
            TransferHook hook = Upload(NewFile(), "INITIALIZING", ProgressRecord);

            Assert.True(hook.TransferError);
            Assert.False(hook.TransferComplete);
            Assert.Equal(42, hook.Percent);
        }

        [Fact]
        public void UnparseableLineStopsWithErrorCode2AndHidesThePassword()
        {
            TransferHook hook = Upload(NewFile(), "the server said no thanks");

            Assert.True(hook.TransferError);
            Assert.Equal(ErrorCodes.INVALID_ARGUMENT, hook.ErrorCode);
            Assert.Contains("the server said no thanks", hook.ErrorMessage);
            // "secret" is the password Upload sets.
            Assert.DoesNotContain("secret", hook.ErrorMessage);

            // A progress record with a non-numeric field is unparseable too.
            hook = Upload(NewFile(), ProgressRecord.Replace(" 42 ", " n/a "));
            Assert.True(hook.TransferError);
            Assert.Equal(ErrorCodes.INVALID_ARGUMENT, hook.ErrorCode);
        }

        /// <summary>
        /// Each status line is the tool's whole output. CONNECTING and WAIT both map to
        /// RECONNECTING, and the status message keeps the line unchanged.
        /// </summary>
        [Theory]
        [InlineData("CONNECTING 127.0.0.1 21", TransferHook.RECONNECTING)]
        [InlineData("WAIT 5", TransferHook.RECONNECTING)]
        [InlineData("CHECKING clip.mxf", TransferHook.CHECKING)]
        [InlineData("VERIFYING", TransferHook.VERIFYING)]
        [InlineData("COMPRESSING", TransferHook.COMPRESSING)]
        public void StatusLinesSetTheStatusCode(string line, int status)
        {
            TransferHook hook = Upload(NewFile(), line);

            Assert.Equal(status, hook.StatusCode);
            Assert.Equal(line, hook.StatusMessage);
        }
    }
}
