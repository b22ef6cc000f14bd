// Stand-in for SolriNoCL.jar, the FC command-line transfer client that FCClient (011_ValnoVel)
// runs as `java -jar SolriNoCL.jar -host H -port P -file F ... -remotedir D ...` from its own
// folder. There is no FC server here: an upload copies the file into the remote directory it is
// given, taken as a folder of this machine (backslashes read as separators), and prints the lines
// FCClient reads: INITIALIZING, TRANSFERRING, the 29-token progress records, VERIFYING with
// -verify, then SUCCESS; on a failure an ERROR line and exit code 1. Downloads are not served.
import java.io.*;
import java.nio.file.*;
import java.util.*;

public class SolriNoCL {
    // Options that take no value; every other option is followed by its value.
    static final Set<String> FLAGS = new HashSet<>(Arrays.asList("-download", "-autozip", "-verify",
        "-congestionControl", "-preserve", "-incremental", "-ssl", "-autoresume", "-progressive",
        "-useTempName", "-dotnetapi", "-compression", "-deleteAfterTransfer"));

    public static void main(String[] args) {
        Map<String, String> opt = new HashMap<>();
        for (int i = 0; i < args.length; i++) {
            if (FLAGS.contains(args[i]) || i + 1 == args.length) opt.put(args[i], "");
            else opt.put(args[i], args[++i]);
        }
        System.out.println("INITIALIZING");
        try {
            if (opt.containsKey("-download")) throw new IOException("downloads are not served by this stand-in");
            String dir = opt.getOrDefault("-remotedir", "").replace('\\', '/');
            if (dir.isEmpty()) throw new IOException("no remote directory given");
            Path src = Paths.get(opt.getOrDefault("-file", ""));
            Path dst = Files.createDirectories(Paths.get(dir)).resolve(src.getFileName());
            long size = Files.size(src), done = 0, start = System.currentTimeMillis();
            System.out.println("TRANSFERRING");
            try (InputStream in = Files.newInputStream(src); OutputStream out = Files.newOutputStream(dst)) {
                byte[] buf = new byte[65536];
                int n, lastPercent = -1;
                while ((n = in.read(buf)) > 0) {
                    out.write(buf, 0, n);
                    done += n;
                    int percent = (int) (done * 100 / size);
                    if (percent != lastPercent) progress(src.getFileName().toString(), done, size, percent, start);
                    lastPercent = percent;
                }
                if (size == 0) progress(src.getFileName().toString(), 0, 0, 100, start);
            }
            if (opt.containsKey("-verify")) {
                System.out.println("VERIFYING");
                if (Files.mismatch(src, dst) != -1) throw new IOException("verification failed: " + dst);
            }
            if (opt.containsKey("-deleteAfterTransfer")) Files.delete(src);
            System.out.println("SUCCESS");
        } catch (Exception e) {
            System.err.println(e);
            System.out.println("ERROR");
            System.exit(1);
        }
    }

    // The record FCClient parses by position: bytes so far (all, current), count transferred,
    // file name, file percent, files so far, two formatted times, rate, rate KB/s, time remaining,
    // its millis, overall time, packet loss, percent, rate, average rate, its KB/s, rate KB/s, sizes
    // (all, current, already all, already current), status code, status, time remaining, its
    // millis, total files, transfer time.
    static void progress(String name, long done, long size, int percent, long start) {
        long ms = Math.max(1, System.currentTimeMillis() - start);
        long rate = Math.min(Integer.MAX_VALUE, done * 1000 / ms);
        String kb = String.format(Locale.ROOT, "%.1f", rate / 1024.0);
        String t = String.format("\"%02d:%02d:%02d\"", ms / 3600000, ms / 60000 % 60, ms / 1000 % 60);
        System.out.println(done + " " + done + " " + (percent == 100 ? 1 : 0) + " \"" + name + "\" " + percent + " "
            + (percent == 100 ? 1 : 0) + " " + t + " " + t + " " + rate + " " + kb + " \"00:00:00\" 0 " + ms + " 0.0 "
            + percent + " " + rate + " " + rate + " " + kb + " " + kb + " " + size + " " + size + " 0 0 4 TRANSFERRING"
            + " \"00:00:00\" 0 1 " + ms);
        System.out.flush();
    }
}
