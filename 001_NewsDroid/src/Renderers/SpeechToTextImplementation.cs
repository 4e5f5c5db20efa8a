/*
 * Launches Android's speech recognizer as an activity for the ISpeechToText dependency.
 * StartSpeechToText checks for a microphone, then starts a free-form recognition intent asking for
 * one result in the default locale. The intent runs on the activity captured when this object was
 * built. The result goes to that activity's OnActivityResult with request code VOICE, 10; this
 * class receives nothing back.
 */
using Android.Content;
using Android.Speech;
using News.Models;
using Plugin.CurrentActivity;
using static Android.Speech.RecognitionService;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.SpeechToTextImplementation))]
namespace News.Droid.Renderers
{
    /// <summary>
    /// Implementation for Feature
    /// </summary>
    public class SpeechToTextImplementation : ISpeechToText
    {
        readonly int VOICE = 10;

        Android.App.Activity _activity;

        public SpeechToTextImplementation()
        {
            // Captured once; if the current activity changes later, recognition still starts from
            // this one.
            _activity = CrossCurrentActivity.Current.Activity;
        }

        public void StartSpeechToText()
        {
            StartRecordingAndRecognizing();
        }

        void StartRecordingAndRecognizing()
        {
            // Nothing starts on a device without a microphone.
            string rec = Android.Content.PM.PackageManager.FeatureMicrophone;
            // Without a microphone the method returns silently, and no result is ever delivered.
            if (!_activity.PackageManager.HasSystemFeature(rec))
            {
                return;
            }
            
            var voiceIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            voiceIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            voiceIntent.PutExtra(RecognizerIntent.ExtraPrompt, "Speak now");
            // Silence and minimum input lengths are given in milliseconds, 500 each.
            voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputCompleteSilenceLengthMillis, 500);
            voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputPossiblyCompleteSilenceLengthMillis, 500);
            voiceIntent.PutExtra(RecognizerIntent.ExtraSpeechInputMinimumLengthMillis, 500);
            // At most one recognition result is requested.
            voiceIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);
            voiceIntent.PutExtra(RecognizerIntent.ExtraLanguage, Java.Util.Locale.Default);
            _activity.StartActivityForResult(voiceIntent, VOICE);
        }

        public void StopSpeechToText()
        {
        }
    }
}
