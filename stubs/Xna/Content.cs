// Stand-in for the XNA Framework 3.x: ContentManager (loads image files as textures, gives empty fonts) and an Audio placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    public class ContentManager : IDisposable
    {
        private static readonly string[] imageExtensions = { "", ".png", ".jpg", ".bmp", ".gif", ".tga", ".dds" };
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider)
        {
            // The service provider is ignored, so null is accepted; XNA's ContentManager throws on
            // a null provider.
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        // Texture assets are read from image files of the asset name; fonts load as empty SpriteFonts.
        public virtual T Load<T>(string assetName)
        {
            object o;
            string key = typeof(T).Name + ":" + Path.Combine(RootDirectory ?? "", assetName);
            if (loaded.TryGetValue(key, out o))
                return (T)o;
            if (typeof(T) == typeof(SpriteFont))
                o = new SpriteFont();
            else if (typeof(Texture).IsAssignableFrom(typeof(T)))
                o = LoadTexture(assetName);
            else
                throw new ContentLoadException("Cannot load " + assetName + " as " + typeof(T).Name);
            loaded[key] = o;
            return (T)o;
        }

        private Texture2D LoadTexture(string assetName)
        {
            foreach (string ext in imageExtensions)
            {
                string path = Path.Combine(RootDirectory ?? "", assetName + ext);
                if (File.Exists(path) && (ext != "" || Path.HasExtension(path)))
                    return Texture2D.FromFile(null, path);
            }
            throw new ContentLoadException("File not found: " + assetName);
        }

        public virtual void Unload()
        {
            // Only drops the cached assets; XNA's Unload also disposes each loaded asset.
            loaded.Clear();
        }

        public void Dispose()
        {
            Unload();
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState
    {
        Playing,
        Paused,
        Stopped
    }
}
