using System;
using SpeechClient.Models;

namespace SpeechClient.Phonexia
{
    /// <summary>
    /// Settings of a Phonexia speech engine client.
    /// </summary>
    [Serializable]
    public class PhonexiaClientSettings : SpeechClientSettings
    {
    }
}
