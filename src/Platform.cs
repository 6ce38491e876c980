/*
 * Target platforms are numbered 0 to 8, with None as the default and All last.
 */
using UnityEngine;

public enum Platform { None, iPhone, WebPlayer, iPad, iPhoneRetina, Standalone, iPhone5, Android, All }
