/*
 * Runs one-time user data patches 1 to 3 in order, skipping any patch id that already has a record
 * in UserPatchesStorageData. A patch that throws is logged and left unrecorded, so it is tried
 * again the next time ApplyPatches runs. A patch that returns normally is recorded, even if it
 * chose to change nothing.
 */
using UnityEngine;
using engine.unity;

public sealed class UserPatchesController
{
    /// <summary>
    /// Adding a patch means raising this count and adding a matching case to ApplyPatch. An id with
    /// no case throws, and is logged on every run without being recorded.
    /// </summary>
    private int _amountPatches = 3;

    public UserPatchesController()
    {

    }

    private static UserPatchesController _instance = null;
    public static UserPatchesController Get
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UserPatchesController();
            }

            return _instance;
        }
    }

    public void ApplyPatches()
    {
        for (int i = 0; i < _amountPatches; i++)
        {
            // Patch ids start at 1.
            int patchId = i + 1;
            if (UserPatchesStorageData.Get.SearchUnique<int>(0, patchId) != null)
            {
                continue;
            }

            try
            {
                ApplyPatch(patchId);
            }
            catch (System.Exception ex)
            {
                Debug.LogError(string.Format("[UserPatchesController::ApplyPatches] Patch {0} failed: {1}", patchId, ex.Message));
                continue;
            }

            // The record is written only after the patch succeeds, which is what stops it from
            // running again.
            UserPatchesData patch = UserPatchesStorageData.Get.NewObject();
            patch.patchId = patchId;
            UserPatchesStorageData.Get.SaveObject(patch);
        }
    }

    private void ApplyPatch(int patchId)
    {
        switch (patchId)
        {
            case 1:
                UserPatch1.Apply();
                break;

            case 2:
                UserPatch2.Apply();
                break;

            case 3:
                UserPatch3.Apply();
                break;

            default:
                throw new System.ArgumentOutOfRangeException(
                    string.Format(
                        "[UserPatchesController::ApplyPatch] Path with id = {0} not implement, wtf???", 
                        patchId
                        )
                    );
        }
    }
}
