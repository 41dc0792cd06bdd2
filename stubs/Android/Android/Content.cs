// Stand-in for Android.Content (Context, ContextWrapper, Intent, ClipboardManager) and Android.Content.PM of Mono.Android.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";

        public abstract Resources Resources { get; }
        public abstract AssetManager Assets { get; }
        public abstract Java.IO.File FilesDir { get; }
        public abstract string PackageName { get; }
        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract void StartActivity(Intent intent);

        /// <summary>Reads the attributes named by a declare-styleable from the view's XML attributes.</summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            // Theme, defStyleAttr and defStyleRes are ignored here, and each value is the raw
            // attribute text. Android resolves references and styles.
            var values = new string[attrs.Length];
            for (var i = 0; i < attrs.Length; i++)
            {
                var name = ResourceTable.GetName(attrs[i]);
                values[i] = name == null || set == null ? null : set.GetAttributeValue(null, name);
            }
            return new TypedArray(values);
        }
    }

    /// <summary>The device-wide services every context hands out.</summary>
    public class ContextWrapper : Context
    {
        private Resources _resources;
        private AssetManager _assets;

        public override Resources Resources => _resources ??= new Resources();
        public override AssetManager Assets => _assets ??= new AssetManager();

        public override Java.IO.File FilesDir
        {
            get
            {
                var path = Path.Combine(Device.DataDirectory ?? Path.GetTempPath(), "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public override string PackageName => Device.PackageName;

        public override Java.Lang.Object GetSystemService(string name)
        {
            // Only the clipboard is offered here, and any other service name gives null. Android
            // returns the matching system service.
            switch (name)
            {
                case ClipboardService: return Device.Clipboard;
                default: return null;
            }
        }

        /// <summary>No other app is here: the intent is recorded in Device.StartedIntents.</summary>
        public override void StartActivity(Intent intent)
        {
            // Never throws ActivityNotFoundException here, where Android throws it when no
            // activity matches the intent.
            Device.StartedIntents.Add(intent);
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public string Type { get; private set; }
        /// <summary>Stand-in only: the extras put on the intent (string or string[] values).</summary>
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public virtual Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        public virtual Intent PutExtra(string name, string[] value)
        {
            Extras[name] = value;
            return this;
        }

        public virtual Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public override string ToString()
        {
            var text = $"Intent {{ act={Action}";
            if (Data != null) text += $" dat={Data}";
            if (Type != null) text += $" typ={Type}";
            foreach (var extra in Extras)
            {
                text += $" {extra.Key}={(extra.Value is string[] items ? string.Join(",", items) : extra.Value)}";
            }
            return text + " }";
        }
    }

    /// <summary>The clipboard holds plain text in memory.</summary>
    public class ClipboardManager : Java.Lang.Object
    {
        public string Text { get; set; }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException()
        {
        }

        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public interface IDialogInterface
    {
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
