/*
 * Contract for cloud storage of string values under int keys, where LoadData reports success
 * through a callback.
 */
using System;

public interface ITelritiaCloudManager
{
    void Start();
    bool IsAvailable();
    string GetValue(int key);
    void SetValue(int key, string val);
    void UploadData(int key);
    void LoadData(int key, Action<bool> handleSuccess);
}
