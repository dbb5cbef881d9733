using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;

namespace FenneLor.ChequeSystem
{
    /// <summary>
    /// Developer-only Preview alignment overlay. Draws a cropped portion of a scanned blank-cheque
    /// image behind the preview so typed text lines up against the printed template.
    ///
    /// IMPORTANT: overlay exists in PREVIEW ONLY. Draw() returns unless the print controller is a
    /// preview controller, so the actual printer job is never affected.
    ///
    /// Coordinates: every overlay uses
    ///   (AnchorPxX, AnchorPxY)      = top-left pixel of the cropped region in the source image
    ///   (OffsetX, OffsetY)          = placement trim in CHEQUE-MM, added to the cheque origin
    /// The cropped region is sized to the cheque dimensions at the resolved DPI.
    /// </summary>
    internal static class PreviewOverlay
    {
        /// <summary>
        /// One bank's overlay settings. An overlay draws only when Enabled is true and ImagePath
        /// names an existing file.
        /// </summary>
        internal class OverlayConfig
        {
            /// <summary>
            /// Checks the disk on every read, so a file deleted after loading turns the overlay
            /// off.
            /// </summary>
            public bool HasImage { get { return !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath); } }
            public string ImagePath = "";          // full path to PNG/JPG; empty = disabled
            public float DpiOverride = 0f;         // 0 = use image metadata; else force this DPI

            // Cropped source region (top-left pixel)
            public int AnchorPxX = 0;
            public int AnchorPxY = 0;

            // Placement trim in cheque-mm, added to template origin
            public float OffsetX = 0f;
            public float OffsetY = 0f;

            public bool Enabled = false;
        }

        // Settings keyed by bank settings prefix (e.g. "FA", "NR1").
        private static readonly Dictionary<string, OverlayConfig> _configs =
            new Dictionary<string, OverlayConfig>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loading happens once per process. Edits to the ini after the first read are seen only
        /// after a restart.
        /// </summary>
        private static bool _loaded = false;

        // Cached loaded images per path to avoid re-reading PNG from disk every page draw.
        private static readonly Dictionary<string, System.Drawing.Image> _imageCache =
            new Dictionary<string, System.Drawing.Image>(StringComparer.OrdinalIgnoreCase);

        // ==================== PERSISTENCE ====================

        private static string ConfigFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                    "FenneLor");
            }
        }

        private static string ConfigPath
        {
            get { return Path.Combine(ConfigFolder, "preview_overlay.ini"); }
        }

        internal static string ConfigFilePath { get { return ConfigPath; } }

        private static void EnsureLoaded()
        {
            if (_loaded) return;
            // The flag is set before parsing, so a failed parse is not retried on later calls.
            _loaded = true;

            try
            {
                if (!File.Exists(ConfigPath)) return;

                string[] lines = File.ReadAllLines(ConfigPath);
                foreach (string raw in lines)
                {
                    string line = (raw ?? "").Trim();
                    if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";")) continue;

                    int eq = line.IndexOf('=');
                    // A line whose first character is '=', or a line with no '=', is skipped.
                    if (eq <= 0) continue;

                    string key = line.Substring(0, eq).Trim();
                    string val = line.Substring(eq + 1).Trim();

                    // key format: <prefix>.<field>  e.g. FA.Image, FA.AnchorX, NR1.Enabled
                    int dot = key.IndexOf('.');
                    // Keys without a prefix, such as "Image" or ".Image", are ignored.
                    if (dot <= 0) continue;

                    string prefix = key.Substring(0, dot);
                    string field = key.Substring(dot + 1);

                    OverlayConfig cfg;
                    if (!_configs.TryGetValue(prefix, out cfg))
                    {
                        cfg = new OverlayConfig();
                        _configs[prefix] = cfg;
                    }

                    // Field names are case-insensitive, and unknown fields are ignored. Because a
                    // config is created before the switch, an unknown field still adds a default
                    // entry for its prefix.
                    switch (field.ToLowerInvariant())
                    {
                        case "image":       cfg.ImagePath = val; break;
                        case "dpi":         cfg.DpiOverride = ParseFloat(val); break;
                        // Anchors accept decimals but truncate toward zero. For example, "12.9"
                        // becomes 12.
                        case "anchorx":     cfg.AnchorPxX = (int)ParseFloat(val); break;
                        case "anchory":     cfg.AnchorPxY = (int)ParseFloat(val); break;
                        case "offsetx":     cfg.OffsetX = ParseFloat(val); break;
                        case "offsety":     cfg.OffsetY = ParseFloat(val); break;
                        // Only "1" or "true" in any case enables the overlay. Any other value
                        // disables it.
                        case "enabled":     cfg.Enabled = (val == "1" || val.ToLowerInvariant() == "true"); break;
                    }
                }
            }
            catch
            {
                // Corrupt config → discard so we do not crash the print path.
                _configs.Clear();
            }
        }

        private static float ParseFloat(string s)
        {
            float v;
            // Always parses with the invariant culture, so "1.5" reads the same in every locale.
            // Bad text becomes 0.
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
        }

        internal static void Save()
        {
            try
            {
                if (!Directory.Exists(ConfigFolder)) Directory.CreateDirectory(ConfigFolder);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("# FenneLor - Preview Overlay (developer alignment tool)");
                sb.AppendLine("# Generated " + DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                sb.AppendLine("# Safe to delete: deleting this file simply turns every overlay off.");
                sb.AppendLine();

                // Writes every prefix in memory, including empty defaults created by GetConfig.
                foreach (KeyValuePair<string, OverlayConfig> kv in _configs)
                {
                    string p = kv.Key;
                    OverlayConfig c = kv.Value;

                    sb.AppendLine(p + ".Image="  + c.ImagePath);
                    sb.AppendLine(p + ".Dpi="    + c.DpiOverride.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine(p + ".AnchorX=" + c.AnchorPxX.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine(p + ".AnchorY=" + c.AnchorPxY.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine(p + ".OffsetX=" + c.OffsetX.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine(p + ".OffsetY=" + c.OffsetY.ToString(CultureInfo.InvariantCulture));
                    sb.AppendLine(p + ".Enabled=" + (c.Enabled ? "1" : "0"));
                    sb.AppendLine();
                }

                File.WriteAllText(ConfigPath, sb.ToString());
            }
            catch
            {
                // Swallow IO failures; overlay is a dev tool, never crash the app over it.
            }
        }

        // ==================== QUERY API ====================

        internal static OverlayConfig GetConfig(string settingsPrefix)
        {
            EnsureLoaded();
            // An empty prefix gets a new config that is not stored, so changes to it are never
            // saved.
            if (string.IsNullOrEmpty(settingsPrefix)) return new OverlayConfig();

            OverlayConfig c;
            if (!_configs.TryGetValue(settingsPrefix, out c))
            {
                c = new OverlayConfig();
                // Stores the new config so the caller's edits to it persist in memory and are
                // written by Save.
                _configs[settingsPrefix] = c;
            }
            return c;
        }

        /// <summary>Returns true when the developer overlay is active for ANY settings prefix.</summary>
        internal static bool AnyEnabled()
        {
            EnsureLoaded();
            foreach (KeyValuePair<string, OverlayConfig> kv in _configs)
                if (kv.Value.Enabled && kv.Value.HasImage) return true;
            return false;
        }

        internal static bool IsEnabledFor(string settingsPrefix)
        {
            EnsureLoaded();
            OverlayConfig c;
            if (!_configs.TryGetValue(settingsPrefix ?? "", out c)) return false;
            return c.Enabled && c.HasImage;
        }

        /// <summary>Load image from disk WITHOUT locking (avoids keeping file handles open).</summary>
        internal static System.Drawing.Image LoadImageUnlocked(string path)
        {
            // Returns null rather than throwing for a missing or unreadable file.
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            try
            {
                // Reads the whole file first so no file handle stays open and the image can be
                // replaced on disk.
                byte[] bytes = File.ReadAllBytes(path);
                // The image reads from its MemoryStream for as long as it is drawn from in Draw,
                // so the stream is left open with it (it holds no file handle).
                MemoryStream ms = new MemoryStream(bytes);
                return System.Drawing.Image.FromStream(ms);
            }
            catch
            {
                return null;
            }
        }

        private static System.Drawing.Image GetCachedImage(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            System.Drawing.Image img;
            // The cache is keyed by path only, so a file changed on disk keeps showing the old
            // image until ClearImageCache is called.
            if (_imageCache.TryGetValue(path, out img) && img != null) return img;

            img = LoadImageUnlocked(path);
            if (img != null) _imageCache[path] = img;
            return img;
        }

        internal static void ClearImageCache()
        {
            foreach (KeyValuePair<string, System.Drawing.Image> kv in _imageCache)
            {
                // Disposes each cached image, ignoring errors, before the entries are cleared.
                try { if (kv.Value != null) kv.Value.Dispose(); } catch { }
            }
            _imageCache.Clear();
        }

        /// <summary>Resolve effective DPI: configured override wins, else image metadata, else 0
        /// (caller must bail out gracefully — means do NOT draw and do NOT crash).</summary>
        internal static float ResolveDpi(System.Drawing.Image img, OverlayConfig cfg)
        {
            // An override of 1 or less counts as unset.
            if (cfg != null && cfg.DpiOverride > 1f) return cfg.DpiOverride;
            if (img == null) return 0f;

            // Treat tiny/unreasonable values as unknown.
            float h = img.HorizontalResolution;
            if (h <= 1f) return 0f;
            return h;
        }

        /// <summary>Is this overlay's DPI suspicious (missing, or a common default of 96/72)?</summary>
        internal static bool DpiLooksSuspicious(float dpi)
        {
            if (dpi <= 1f) return true;               // missing metadata
            // Flags 96 and 72 within 0.5. These are typical unset defaults, so mm sizes based on
            // them are likely wrong.
            return Math.Abs(dpi - 96f) < 0.5f || Math.Abs(dpi - 72f) < 0.5f;
        }

        // ==================== COORDINATE HELPERS ====================

        /// <summary>Resolve the cheque's drawing origin for a given template, matching the
        /// runtime template pipeline:
        ///   - If the bank uses the migrated format:  (TrayX, TrayY) in mm
        ///   - Else:                                  (X, Y)         in mm</summary>
        internal static PointF GetChequeOriginMM(ChequeTemplate template)
        {
            if (template == null) return new PointF(0f, 0f);

            string p = template.SettingsPrefix;
            // Must match the origin choice in ChequeRenderer.Render, or the overlay will sit
            // offset from the printed text.
            bool useMigrated = GetBoolSetting(p + "_UseMigrated");
            if (useMigrated)
            {
                return new PointF((float)GetIntSetting(p + "_TrayX"), (float)GetIntSetting(p + "_TrayY"));
            }
            return new PointF((float)GetIntSetting(p + "_X"), (float)GetIntSetting(p + "_Y"));
        }

        // Local Settings accessors (kept here to keep this file standalone)

        private static int GetIntSetting(string key)
        {
            try
            {
                object v = FenneLor.Properties.Settings.Default[key];
                if (v == null) return 0;
                if (v is int) return (int)v;
                int parsed;
                // Unlike the renderer's helper, this also accepts settings stored as numeric
                // strings.
                return int.TryParse(v.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out parsed) ? parsed : 0;
            }
            catch { return 0; }
        }

        private static bool GetBoolSetting(string key)
        {
            try
            {
                object v = FenneLor.Properties.Settings.Default[key];
                if (v == null) return false;
                if (v is bool) return (bool)v;
                bool parsed;
                return bool.TryParse(v.ToString(), out parsed) && parsed;
            }
            catch { return false; }
        }

        // ==================== PUBLIC DRAW API ====================

        /// <summary>Paint the overlay in print preview. Safe when disabled/no-image (no-op).</summary>
        public static void Draw(PrintDocument doc, PrintPageEventArgs e, ChequeTemplate template)
        {
            try
            {
                if (e == null || e.Graphics == null || template == null) return;
                if (doc == null || doc.PrintController == null) return;
                // Returns for real print jobs, so the overlay only ever reaches the preview.
                if (!doc.PrintController.IsPreview) return;

                OverlayConfig cfg = GetConfig(template.SettingsPrefix);
                if (cfg == null || !cfg.Enabled || !cfg.HasImage) return;

                System.Drawing.Image img = GetCachedImage(cfg.ImagePath);
                if (img == null) return;

                float dpi = ResolveDpi(img, cfg);
                if (dpi <= 1f) return; // cannot convert source pixels to mm reliably

                // For example, 300 dpi gives about 11.81 px per mm, so a 176 mm width is about
                // 2079 px of source.
                float pxPerMM = dpi / 25.4f;

                // If the template gives no cheque size, falls back to 176 x 82.66 mm.
                float chequeWidthMM = template.ChequeWidthMM > 0f ? template.ChequeWidthMM : 176f;
                float chequeHeightMM = template.ChequeHeightMM > 0f ? template.ChequeHeightMM : 82.66f;
                float chequeWpx = chequeWidthMM * pxPerMM;
                float chequeHpx = chequeHeightMM * pxPerMM;

                // Source region: top-left pixel + size (in source image pixels)
                float srcX = cfg.AnchorPxX;
                float srcY = cfg.AnchorPxY;

                if (srcX < 0) srcX = 0;
                if (srcY < 0) srcY = 0;

                float srcW = chequeWpx;
                float srcH = chequeHpx;
                // Clips the crop at the image edge, so the destination shrinks to match instead of
                // stretching.
                if (srcX + srcW > img.Width)  srcW = img.Width - srcX;
                if (srcY + srcH > img.Height) srcH = img.Height - srcY;

                // An anchor at or beyond the image edge leaves a width of 1 px or less, and
                // nothing is drawn.
                if (srcW <= 1f || srcH <= 1f) return; // degenerate crop → skip silently

                // Destination: cheque-origin mm offset + overlay trim (mm)
                PointF origin = GetChequeOriginMM(template);
                // The destination size comes from the clipped source, keeping a 1:1 mm scale with
                // the scan.
                RectangleF destMM = new RectangleF(
                    origin.X + cfg.OffsetX,
                    origin.Y + cfg.OffsetY,
                    srcW / pxPerMM,
                    srcH / pxPerMM);

                RectangleF src = new RectangleF(srcX, srcY, srcW, srcH);

                Graphics g = e.Graphics;
                // Saves the Graphics state, then restores it in finally, so the reset transform
                // and mm unit do not affect later drawing on this page.
                System.Drawing.Drawing2D.GraphicsState st = g.Save();
                try
                {
                    // Reset cumulative stamp/signature rotation so Preview always draws from cheque origin cleanly
                    g.ResetTransform();
                    g.PageUnit = GraphicsUnit.Millimeter;

                    g.DrawImage(img, destMM, src, GraphicsUnit.Pixel);

                    // Small red border so the developer can see the alignment rectangle.
                    using (Pen p = new Pen(Color.Red, 0.3f))
                    {
                        g.DrawRectangle(p, destMM.X, destMM.Y, destMM.Width, destMM.Height);
                    }

                    using (Font dbg = new Font("Arial", 5f, FontStyle.Bold))
                    using (SolidBrush b = new SolidBrush(Color.Red))
                    {
                        g.DrawString("PREVIEW OVERLAY - " + template.SettingsPrefix + " - NOT PRINTED",
                            dbg, b, destMM.X, Math.Max(0f, destMM.Y - 6f));
                    }
                }
                finally
                {
                    g.Restore(st);
                }
            }
            catch
            {
                // Preview-only diagnostic: never allow an exception to crash preview render.
            }
        }
    }
}
