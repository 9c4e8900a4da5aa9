/*
 * Connects the game to Steam in two ways. When the Steam overlay opens, it pauses a running match.
 * It also saves and loads text to Steam Cloud, stamping each save with a date. Each saved file is
 * a header line holding the save date, followed by payload lines joined by '|'. Loading accepts
 * cloud data only when its date is not older than the date last saved on this machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class SteamHandler : MonoBehaviour
{
    public const string CLOUD_DATETIME_FORMAT = "yyyyMMddHHmmss";
    public const string CLOUD_DATETIME_DEFAULT = "19700101000000";
    public const string CLOUD_DATETIME_FIELD = "__CloudDate";
    public const char CLOUD_FIELD_SEPARATOR = ',';
    public const char CLOUD_LINE_SEPARATOR = '|';

    public static bool m_Debug = false;

    protected Steamworks.Callback<Steamworks.GameOverlayActivated_t> m_GameOverlayActivated;

    private void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            // The callback is registered only if Steam is already initialized when the component
            // is enabled. It is held in a field so the registration stays referenced.
            m_GameOverlayActivated = Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
    }
    private void OnGameOverlayActivated(Steamworks.GameOverlayActivated_t pCallback)
    {
        if (pCallback.m_bActive != 0)
        {
            if (m_Debug)
                Debug.Log("Steam Overlay has been activated");

            //Buscar el controlador de turno para ejecutar pausa
            PlayerManager s_playerM = FindObjectOfType<PlayerManager>();

            // Pausing is skipped when there is no PlayerManager, when the match is over or in demo
            // mode.
            if (s_playerM != null && s_playerM.currentState != ConstantDefs._MATCH_MAKING_STATES.GAME_OVER && !PermanentGameProperties.instance.m_demo)
            {
                s_playerM.onPause(true);
            }
        }
        else
        {
            if (m_Debug)
                Debug.Log("Steam Overlay has been closed");
        }
    }

    //OPERACIONES NUBE STEAM
    public static void SaveToCloud(string a_FileName, string a_Message)
    {
        if (SteamManager.Initialized && Steamworks.SteamRemoteStorage.IsCloudEnabledForAccount() && Steamworks.SteamRemoteStorage.IsCloudEnabledForApp())
        {
            string s_Date = System.DateTime.Now.ToString(CLOUD_DATETIME_FORMAT);
            // This builds the saved text as "__CloudDate,<date>|<message>". The date uses local
            // time in yyyyMMddHHmmss form.
            a_Message =  CLOUD_DATETIME_FIELD + CLOUD_FIELD_SEPARATOR + s_Date + CLOUD_LINE_SEPARATOR + a_Message;

            if (m_Debug)
                Debug.Log("Save to cloud message :\n" + a_Message);

            //Guardar localmente fecha actual
            PlayerPrefs.SetString(a_FileName + CLOUD_DATETIME_FIELD, s_Date);
            PlayerPrefs.Save();

            // The buffer is sized by UTF-8 byte count, not character count, so multi-byte text
            // fits.
            byte[] gameplayStatsBytes = new byte[System.Text.Encoding.UTF8.GetByteCount(a_Message)];
            System.Text.Encoding.UTF8.GetBytes(a_Message, 0, a_Message.Length, gameplayStatsBytes, 0);

            if (m_Debug)
                Debug.Log("Writing file to steam cloud...");

            Steamworks.SteamRemoteStorage.FileWrite(a_FileName, gameplayStatsBytes, gameplayStatsBytes.Length);
        }
    }

    public static void ReadFromCloud(string a_FileName, int a_Length, int a_LinesExpected, List<string> m_Result)
    {
        if (SteamManager.Initialized && Steamworks.SteamRemoteStorage.IsCloudEnabledForAccount() && Steamworks.SteamRemoteStorage.IsCloudEnabledForApp())
        {
            byte[] s_AuxMessage = new byte[a_Length];

            if (m_Debug)
                Debug.Log("Reading file from steam cloud...");

            // At most a_Length bytes are read. The return value is treated as the byte count, with
            // -1 meaning nothing was read.
            int s_MessageLength = Steamworks.SteamRemoteStorage.FileRead(a_FileName, s_AuxMessage, s_AuxMessage.Length);
            if (s_MessageLength != -1)
            {
                string s_StringMessage = System.Text.Encoding.UTF8.GetString(s_AuxMessage, 0, s_MessageLength);
                if (!string.IsNullOrEmpty(s_StringMessage))
                {
                    if (m_Debug)
                        Debug.Log("Read from cloud message :\n" + s_StringMessage);

                    try
                    {
                        string[] s_Lines = s_StringMessage.Split(CLOUD_LINE_SEPARATOR);

                        // A value of -1 for a_LinesExpected disables the check. Otherwise, payload
                        // "a|b" with 2 expected lines splits into 3 pieces and passes.
                        if (a_LinesExpected != -1 && s_Lines.Length != 1 + a_LinesExpected)
                        {
                            if (m_Debug)
                                Debug.Log("Steam cloud data corrupted (lines returned:" + s_Lines.Length + ", expected: " + (1 + a_LinesExpected) + ") - Aborting");

                            return;
                        }

                        // The date is the second comma-separated field of the header. A missing
                        // field or malformed date throws, and the catch below handles it.
                        System.DateTime s_CloudDate = System.DateTime.ParseExact(s_Lines[0].Split(CLOUD_FIELD_SEPARATOR)[1], CLOUD_DATETIME_FORMAT, null);
                        // A file never saved on this machine falls back to the default date, so
                        // any valid cloud date is newer.
                        System.DateTime s_LocalDate = System.DateTime.ParseExact(PlayerPrefs.GetString(a_FileName + CLOUD_DATETIME_FIELD, CLOUD_DATETIME_DEFAULT), CLOUD_DATETIME_FORMAT, null);

                        Debug.Log("Cloud date VS local date: " + s_CloudDate.ToString() + " VS " + s_LocalDate.ToString());

                        // Only strictly older cloud data is rejected, and equal dates are
                        // accepted.
                        if (s_CloudDate.CompareTo(s_LocalDate) < 0)
                        {
                            if (m_Debug)
                                Debug.Log("Local version up to date - Aborting");

                            return;
                        }

                        // m_Result is cleared only after every check passes. On abort or
                        // exception, the caller's list keeps its earlier contents.
                        m_Result.Clear();
                        for (int i = 1; i < s_Lines.Length; i++)
                        {
                            m_Result.Add(s_Lines[i]);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogWarning("Steam cloud data reading has thrown exception :\n" + e.Message);
                    }
                }
                else if (m_Debug)
                    Debug.Log("Nothing read from steam cloud");
            }
            else if (m_Debug)
                Debug.Log("Nothing read from steam cloud");
        }
    }
}
