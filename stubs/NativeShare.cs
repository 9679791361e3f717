// Stand-in for the native share sheet plug-in (NativeShare); there is no share sheet here, so Share
// prints what would be shared.
using System;

public class NativeShare
{
    string file, subject, text, target;

    public NativeShare AddFile(string filePath) { file = filePath; return this; }

    public NativeShare SetSubject(string value) { subject = value; return this; }

    public NativeShare SetText(string value) { text = value; return this; }

    public NativeShare SetTarget(string androidPackageName, string androidClassName) { target = androidPackageName; return this; }

    public void Share()
    {
        Console.WriteLine("Share " + file + " | " + subject + " | " + text + (target == null ? "" : " | to " + target));
    }
}
