/*
 * Serializable value that pairs a hash string with an integer file size.
 */
using System;

[Serializable]
public struct HashInfo {

    public string hash;

    public int fileSize;

    public HashInfo(string hash, int fileSize) {
        this.hash = hash;
        this.fileSize = fileSize;
    }
}
