/*
 * Logs an error and quits the application outside the editor; inside the editor a call has no
 * effect.
 */
using SOLDERA.Utils;
using UnityEngine;

public static class SolderaExceptions
{
	public const int SHADER_FAIL = 1;

	public static void HandleException(int i_code)
    {
		if (!Application.isEditor)
		{
			Debug.LogError("HANDLE EXCEPTION ANDROID");
            Application.Quit();
        }
    }

}
