/*
 * Serializable record pairing a language code with its display label.
 */
using System;

[Serializable]
public class Language
{
    public string m_code;
    public string m_label;
}
