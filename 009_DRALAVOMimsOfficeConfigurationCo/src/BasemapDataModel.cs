/*
 * Wraps either a sync-set file state, a basemap definition or both for display, with a bindable
 * name, enabled flag and basemap type. The type is derived from the file extension first and from
 * an absolute web address second. Changing the file state recomputes name and type, and toggling
 * IsEnabled raises a separate event.
 */
using System;
using System.IO;
using GalaSoft.MvvmLight;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BasemapDataModel : ObservableObject
    {
        private string name;
        private bool isEnabled;
        private MimsSyncSetFileState state;
        private MimsBasemap basemap;
        private BasemapType basemapType;
        /// <summary>
        /// The empty delegate means the event always has at least one handler.
        /// </summary>
        public event EventHandler<EventArgs> IsEnabledChanged = delegate { };

        public BasemapDataModel(MimsSyncSetFileState state)
        {
            // Each instance gets a new ID, so two models over the same state or basemap have
            // different IDs.
            ID = Guid.NewGuid();
            // Goes through the setter so name and type are derived; a null state makes Set return
            // false, leaving Name null and BasemapType at its default.
            State = state;
        }

        public BasemapDataModel(MimsBasemap basemap)
        {
            ID = Guid.NewGuid();
            Basemap = basemap;
            Name = Basemap?.Name;
            BasemapType = GetBaseMapType();
        }

        /// <summary>
        /// The State setter runs first, while Basemap is still null, so its type check sees only
        /// the file; the later call recomputes with both. Name comes from the file, not from the
        /// basemap.
        /// </summary>
        public BasemapDataModel(MimsSyncSetFileState state, MimsBasemap basemap)
        {
            ID = Guid.NewGuid();
            State = state;
            Basemap = basemap;
            BasemapType = GetBaseMapType();
        }

        public Guid ID { get; private set; }

        public MimsSyncSetFileState State
        {
            get => state;
            internal set
            {
                if (Set(ref state, value, nameof(State)))
                {
                    // Example: a FilenameOnly of "Roads.vtpk" gives the name "Roads".
                    Name = State == null ? String.Empty : Path.GetFileNameWithoutExtension(State.FilenameOnly);
                    BasemapType = GetBaseMapType();
                }
            }
        }

        public MimsBasemap Basemap
        {
            get => basemap;
            private set
            {
                Set(ref basemap, value, nameof(Basemap));
            }
        }

        public string Name
        {
            get => name;
            private set
            {
                Set(ref name, value, nameof(Name));
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (Set(ref isEnabled, value, nameof(IsEnabled)))
                {
                    IsEnabledChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public BasemapType BasemapType
        {
            get => basemapType;
            set
            {
                Set(ref basemapType, value, nameof(BasemapType));
            }
        }

        private BasemapType GetBaseMapType()
        {
            // see if it is a file
            if (State != null)
            {
                // Upper-casing makes the match case-insensitive, so "Roads.tpk" and "Roads.TPK"
                // both give TilePackage. Any other extension falls through to the address check.
                switch (Path.GetExtension(State.Filename).ToUpper())
                {
                    case ".MMPK":
                        return BasemapType.MobileMapPackage;

                    case ".TPK":
                        return BasemapType.TilePackage;

                    case ".VTPK":
                        return BasemapType.VectorTilePackage;
                }
            }

            // see if it is a URI
            if (Basemap != null && Uri.TryCreate(Basemap.BasemapFilename, UriKind.Absolute, out Uri uri))
            {
                // Only a well-formed absolute http or https address counts as an online basemap; a
                // relative path or another scheme gives None.
                if (uri.IsWellFormedOriginalString() && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    return BasemapType.OnlineBasemap;
            }

            // use .None if it isn't handled
            return BasemapType.None;
        }
    }
}
