/*
 * Wraps a Voice as a menu item whose title depends on whether the voice has a sample URL;
 * TriggerItem does nothing.
 */
using System;
using UpdateLib.Models.Acapela;
using CommonLib.Models;
using CommonLib.ViewModels;

namespace App.Menus
{
    public sealed class VoiceMenuItemViewModel : AbstractBaseMenuItemViewModel
    {
        private readonly Voice _voice;
        public VoiceMenuItemViewModel(Voice voice)
        {
            _voice = voice;
            // SampleUrl reads _voice, so it must be assigned first. With no sample, the title
            // keeps the display string but gets a second text formatted from
            // ResourceStrings.GetText118().
            Title = !String.IsNullOrWhiteSpace(SampleUrl) ? voice.ToReadableString() : 
                new ReadableString(voice.ToReadableString().DisplayString, String.Format(ResourceStrings.GetText118(), voice.ToReadableString().DisplayString));
        }
        public string SampleUrl
        {
            get
            {
                // A null sample URL becomes empty, so callers never get null.
                return _voice.SampleUrl ?? string.Empty;
            }
        }
        public Voice Voice
        {
            get
            {
                return _voice;
            }
        }
        public override void TriggerItem()
        {
        }
    }
}
