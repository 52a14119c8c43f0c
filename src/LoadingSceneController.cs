/*
 * Checks for and downloads Addressables content updates when the loading scene starts. Start asks
 * GetDownloadChanges for the bytes still needed after every changed catalog is updated. When that
 * size is positive, Start passes it to DownloadChanges, which asks the player through messageBox
 * and shows the download's percent in LargeTitleTmpro. On any failure in the check, the title and
 * details fade out, ContinueBtn appears, and the method waits for the token to be cancelled before
 * rethrowing. GetReadableBytes formats the sizes for both messages.
 */
using TMPro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class LoadingSceneController : MonoBehaviour
{
    public TMP_Text PhaseTmpro;
    public TMP_Text DetailsTmpro;
    public TMP_Text BytesTextTmpro;
    public TMP_Text Percent0100Tmpro;
    public TMP_Text LargeTitleTmpro;
    public MessageBox messageBox;
    public GameObject ContinueBtn;

    /// <summary>
    /// The byte count in B, KB, MB or GB, so 1536 gives "1.5 KB".
    /// </summary>
    public static string GetReadableBytes(ulong bytes)
    {
        string[] units = { "B", "KB", "MB", "GB" };
        double size = bytes;
        int unit = 0;
        // Stops at GB, so 2^41 bytes (2 TB) reads as "2048 GB".
        while (size >= 1024 && unit < units.Length - 1)
        {
            size /= 1024;
            unit++;
        }
        // The 0.## format keeps up to two decimals and drops trailing zeros, so 1024 gives "1 KB".
        return $"{size:0.##} {units[unit]}";
    }

    async Task<long> GetDownloadChanges(CancellationToken ct = default)
    {
        // download content catalog updates
        var checkHandle = Addressables.CheckForCatalogUpdates(false);
        // Each handle is created with auto-release off, so a finally block releases it whether its
        // step succeeds or fails.
        try
        {
            var catalogs = await checkHandle.Task;
            if (catalogs == null || catalogs.Count == 0)
                return 0;  // no updates available

            // Update each catalog in parallel
            var updateHandles = new List<AsyncOperationHandle<List<IResourceLocator>>>();
            // One UpdateCatalogs call per catalog id, all started before any is awaited, so they
            // run together.
            foreach (var catalog in catalogs)
                updateHandles.Add(Addressables.UpdateCatalogs(new List<string> { catalog }, false));

            try
            {
                // Await all updates
                var keys = new List<object>();
                foreach (var updateHandle in updateHandles)
                {
                    var locators = await updateHandle.Task;
                    // The keys of every updated locator go into the size query.
                    locators.ForEach(locator => keys.AddRange(locator.Keys));
                }

                // After catalog is updated, query download size for tagged remote bundles
                var sizeHandle = Addressables.
                 GetDownloadSizeAsync(keys);

                try
                {
                    return await sizeHandle.Task;
                }
                catch (Exception Ex)
                {
                    Debug.LogError("Size query failed: " + Ex.Message);
                    _ = LargeTitleTmpro.DOFade(0, 0.5f);
                    _ = DetailsTmpro.DOFade(0, 0.5f);
                    ContinueBtn.SetActive(true);
                    // A failure surfaces only once ct is cancelled; Start passes
                    // destroyCancellationToken, so the exception arrives when this object is
                    // destroyed.
                    while (!ct.IsCancellationRequested)
                        await Task.Yield();
                    throw;
                }
                finally
                {
                    Addressables.Release(sizeHandle);
                }
            }
            catch (Exception Ex)
            {
                // An inner failure is rethrown through this catch and the outer one; by then the
                // token is already cancelled, so their waits end at once and only the log, fades
                // and button activation repeat.
                Debug.LogError("Catalog update failed: " + Ex.Message);
                _ = LargeTitleTmpro.DOFade(0, 0.5f);
                _ = DetailsTmpro.DOFade(0, 0.5f);
                ContinueBtn.SetActive(true);
                while (!ct.IsCancellationRequested)
                    await Task.Yield();
                throw;
            }
            finally
            {
                foreach (var h in updateHandles)
                {
                    Addressables.Release(h);
                }
            }
        }
        catch (Exception)
        {
            _ = LargeTitleTmpro.DOFade(0, 0.5f);
            _ = DetailsTmpro.DOFade(0, 0.5f);
            ContinueBtn.SetActive(true);
            while (!ct.IsCancellationRequested)
                await Task.Yield();
            throw;
        }
        finally
        {
            Addressables.Release(checkHandle);
        }
    }

    /// <summary>
    /// Takes the size that the caller found: the catalogs were updated while it was found, so a
    /// second query would find nothing.
    /// </summary>
    async Task<bool> DownloadChanges(long totalBytes, CancellationToken ct = default)
    {
        // The keys of every loaded catalog; what is already cached is not fetched again.
        var keys = Addressables.ResourceLocators.SelectMany(locator => locator.Keys).ToList();
        if (!await messageBox.OpenMessageBoxBool($"The game found {GetReadableBytes((ulong)totalBytes)} worth of new Data! Download now?", "Download", "Not Now", ct))
        {
            Debug.LogWarning($"User refused to download the data because of the size of {totalBytes} bytes!");
            return false;
        }
        Debug.LogWarning($"User accepted to download the data because of the size of {totalBytes} bytes!");

        // With a zero or negative size the player is still asked above, but nothing is downloaded
        // and true is returned.
        if (totalBytes <= 0)
        {
            return true;
        }

        // Union mode downloads the locations of every key together.
        var downloadChanges = Addressables.DownloadDependenciesAsync(keys, Addressables.MergeMode.Union, false);
        Debug.LogWarning($"Before Loop!");
        // Polls once per yield; PercentComplete runs from 0 to 1, so 0.5 shows as "50%".
        do
        {
            await Task.Yield();
            LargeTitleTmpro.text = $"{downloadChanges.PercentComplete * 100}%";
            Debug.LogWarning(downloadChanges.PercentComplete);
        } while (!downloadChanges.IsDone);
        Debug.LogWarning($"Exited Loop!");

        // Awaiting the finished handle's task passes any download failure on to the caller.
        await downloadChanges.Task;

        return true;
    }
    protected void UpdateIfChanged(TMP_Text field, string value)
    {
        if (field.text != value)
            field.text = value;
    }
    async void Start()
    {
        // The check's failure wait also ends with this token, as does the download prompt.
        long downloadSize = await GetDownloadChanges(destroyCancellationToken);

        if (downloadSize > 0)
        {
            DetailsTmpro.text = $"{GetReadableBytes((ulong)downloadSize)} worth of new Data's Found, Downloading...";
            // Whether the player accepted is not used here; either way DetailsTmpro ends with the
            // same text.
            await DownloadChanges(downloadSize, destroyCancellationToken);
        }

        DetailsTmpro.text = "Starting from Scratch...";
    }
}
