/*
 * Holds one shared set of colours for the UI's buttons, tabs, space bars, dashboard protection
 * states and links, reached through Get(). Load(string) reads an XRC resource file and takes the
 * dialog named THEME_DIALOG from it. It lays the built-in defaults down first and then passes the
 * dialog to Load(Window), which copies the foreground and background colours of named sample
 * controls into the public Theme, TabTheme and HyberlikTheme fields. Each failure path logs to the
 * console, still applies the defaults and returns false. IsUIThemed reports whether the file's
 * colours were applied in full.
 */
using System;
using System.IO;
using WX;
using WX.Xml;

namespace Dalvonia.Forms
{
    class Themer
    {
        /// <summary>
        /// True only once Load(Window) has got through every lookup without throwing. LoadDefaults
        /// neither sets nor clears it, so a later fallback leaves it at its last value.
        /// </summary>
        public bool IsUIThemed
        {
            get { return m_bIsThemed; }
        }

        private static Themer s_instance;

        /// <summary>
        /// Creates the single instance on the first call. The constructor is private, so every
        /// caller shares this object and its mutable colour fields.
        /// </summary>
        public static Themer Get()
        {
            if (s_instance == null)
            {
                s_instance = new Themer();
            }

            return s_instance;
        }

        /// <summary>
        /// Returns false for a missing file, for a file the XRC loader rejects, or for one without
        /// a THEME_DIALOG; in each of these cases the UI still gets the defaults. On success it
        /// returns whatever Load(Window) returns.
        /// </summary>
        public bool Load(string xrcFile)
        {
            if (!(File.Exists(xrcFile)))
            {
                Console.WriteLine("-- No Theme file to Load.");
                LoadDefaults();
                return false;
            }

            if (!(XmlResource.Get().Load(xrcFile)))
            {
                Console.WriteLine("-- Failed to Load Theme file ");
                LoadDefaults();
                return false;
            }

            // The dialog has no parent; its controls serve as colour samples that Load(Window)
            // reads by name.
            Dialog themeDlg = XmlResource.Get().LoadDialog(null, "THEME_DIALOG");

            if (themeDlg == null)
            {
                Console.WriteLine("-- Failed to Load Dialog from Theme file ");
                LoadDefaults();
                return false;
            }

            // The defaults come first, so the fields the theme file does not set (the OCR and
            // dashboard buttons) and those after a failing lookup in Load(Window) hold them.
            LoadDefaults();
            return Load(themeDlg);
        }

        /// <summary>
        /// Sets only the Normal, Hover and Selected states that the defaults cover. Disabled states
        /// are left as they are: Theme.DISABLED, or the tabs' own from a theme file. Several
        /// targets, such as the space bars, get only a background. Their foreground keeps its
        /// previous value, which is null on a fresh instance.
        /// </summary>
        public bool LoadDefaults()
        {
            // An exception partway through leaves the fields set so far in place and returns
            // false.
            try
            {
                Console.WriteLine("Loading Default Theme...");

                MainButton.Normal.FGC = Colour.WhiteColour;
                MainButton.Normal.BGC = _ColorButtonBlue;

                MainButton.Hover.FGC = Colour.WhiteColour;
                MainButton.Hover.BGC = _ColorBlueButtonHover;

                OCRButton.Normal.FGC = Colour.WhiteColour;
                OCRButton.Normal.BGC = _ColorDashDarkBlue;

                Dash_DataSelection_Button.Normal.FGC = Colour.WhiteColour;
                Dash_DataSelection_Button.Normal.BGC = _ColorDashDarkBlue;

                Dash_Settings_Button.Normal.FGC = Colour.WhiteColour;
                Dash_Settings_Button.Normal.BGC = _ColorDashDarkBlue;

                Dash_Restore_Button.Normal.FGC = Colour.WhiteColour;
                Dash_Restore_Button.Normal.BGC = _ColorDashDarkBlue;


                DataSelectionTabDecorStripe.FGC = Colour.WhiteColour;
                DataSelectionTabDecorStripe.BGC = _ColorBlueSelectedTab;

                SettingsTabDecorStripe.FGC = Colour.WhiteColour;
                SettingsTabDecorStripe.BGC = _ColorYellowSelectedTab;

                BuyMoreSpace.Normal.FGC = Colour.WhiteColour;
                BuyMoreSpace.Normal.BGC = _ColorRedButton;

                BuyMoreSpace.Hover.FGC = Colour.WhiteColour;
                BuyMoreSpace.Hover.BGC = _ColorRedButtonHover;

                Protected.FGC = Colour.WhiteColour;
                Protected.BGC = _ProtectedColor;
                SemiProtected.FGC = Colour.WhiteColour;
                SemiProtected.BGC = _SemiProtectedColor;
                NotProtected.FGC = Colour.WhiteColour;
                NotProtected.BGC = _NotProtectedColor;
                ProtectionDimmed.FGC = Colour.WhiteColour;
                ProtectionDimmed.BGC = _ProtectionDimmed;

                TopLevelTab.Normal.FGC = Colour.WhiteColour;
                TopLevelTab.Normal.BGC = _ColorBlueNotSelectedTab;

                TopLevelTab.Hover.FGC = Colour.WhiteColour;
                TopLevelTab.Hover.BGC = _ColorButtonBlue;

                TopLevelTab.Selected.FGC = Colour.WhiteColour;
                TopLevelTab.Selected.BGC = _ColorBlueSelectedTab;

                SecondLevelTab.Normal.FGC = Colour.WhiteColour;
                SecondLevelTab.Normal.BGC = _ColorYellowNotSelectedTab;

                SecondLevelTab.Hover.FGC = Colour.WhiteColour;
                SecondLevelTab.Hover.BGC = _ColorYellowButtonHover;

                SecondLevelTab.Selected.FGC = Colour.WhiteColour;
                SecondLevelTab.Selected.BGC = _ColorYellowSelectedTab;

                HoverColorOfBlackButton.BGC = _ColorBlackButtonHover;

                WorkingStateBar.BGC = _ColorButtonBlue;
                WorkingStateBar.FGC = Colour.WhiteColour;

                SpaceUserByOthers.BGC = _ColorUsedByOthersBar;
                SpaceUserByYou.BGC = _ColorUsedByYouBar;
                SpaceFull.BGC = _ColorSpaceFull;
                SpaceSelection.BGC = _ColorSelectionBar;

                // The link gets a white background here, while Load(Window) takes it from the
                // sample control.
                HyberLink.BGC = Colour.WhiteColour;
                HyberLink.FGC = new Colour();
                HyberLink.HoverColour = _ColorHyperlinkHoverActive;
                HyberLink.NormalColour = _ColorHyperlinkNormal;
                HyberLink.VisitedColour = _ColorHyperlinkVisited;
                Console.WriteLine("Default Theme Loaded.");
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("--- Exception in Themer.LoadDefaults ==> {0}", e);
                return false;
            }

        }

        /// <summary>
        /// Reads each sample control by its XRC name and copies its colours over the matching
        /// fields, group by group. If a lookup yields null, the member access that follows throws,
        /// the catch logs the error and returns false, and m_bIsThemed is unchanged. Groups
        /// assigned before that point keep the file's colours, and the rest keep what they held
        /// before. For example, a file lacking THEME_DASH_HLINK themes every group but the link and
        /// still returns false. When this method is called directly rather than through
        /// Load(string), no defaults are laid down first.
        /// </summary>
        public bool Load(Window themeWindow)
        {
            try
            {
                // Normal Buttons
                //

                Button regularButton = (Button)(XmlResource.XrcCtrl(themeWindow,"THEME_BUTTON_REGULAR", typeof(Button)));
                Button regularHoverButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BUTTON_REGULAR_HOVER", typeof(Button)));
                Button regularDisabledButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BUTTON_REGULAR_DISABLED", typeof(Button)));

                MainButton.Normal.FGC = regularButton.ForegroundColour;
                MainButton.Normal.BGC = regularButton.BackgroundColour;

                MainButton.Hover.FGC = regularHoverButton.ForegroundColour;
                MainButton.Hover.BGC = regularHoverButton.BackgroundColour;


                Button dashnoprotButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_DASHBOARD_NOT_PROTECTED", typeof(Button)));
                Button dashsemiprotButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_DASHBOARD_SEMI_PROTECTED", typeof(Button)));
                Button dashyesprotButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_DASHBOARD_PROTECTED", typeof(Button)));
                Button dashprotdimButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_DASHBOARD_PROTECTION_DIMMED", typeof(Button)));

                Protected.FGC = dashyesprotButton.ForegroundColour;
                Protected.BGC = dashyesprotButton.BackgroundColour;
                SemiProtected.FGC = dashsemiprotButton.ForegroundColour;
                SemiProtected.BGC = dashsemiprotButton.BackgroundColour;
                NotProtected.FGC = dashnoprotButton.ForegroundColour;
                NotProtected.BGC = dashnoprotButton.BackgroundColour;
                ProtectionDimmed.FGC = dashprotdimButton.ForegroundColour;
                ProtectionDimmed.BGC = dashprotdimButton.BackgroundColour;


                // Buy More Space Buttons
                //

                Button buyMoreSpaceButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BUTTON_BUY_MORE_SPACE", typeof(Button)));
                Button buyMoreSpaceHoverButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BUTTON_BUY_MORE_SPACE_HOVER", typeof(Button)));
                Button buyMoreSpaceDisabledButton = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BUTTON_BUY_MORE_SPACE_DISABLED", typeof(Button)));


                BuyMoreSpace.Normal.FGC = buyMoreSpaceButton.ForegroundColour;
                BuyMoreSpace.Normal.BGC = buyMoreSpaceButton.BackgroundColour;

                BuyMoreSpace.Hover.FGC = buyMoreSpaceHoverButton.ForegroundColour;
                BuyMoreSpace.Hover.BGC = buyMoreSpaceHoverButton.BackgroundColour;


                // Decor Stripes
                //

                Panel dataselectDecor = (Panel)(XmlResource.XrcCtrl(themeWindow, "DATASELECTION_PAGE_STRIPE_DECOR", typeof(Panel)));
                Panel settingsDecor = (Panel)(XmlResource.XrcCtrl(themeWindow, "SETTINGS_PAGE_STRIPE_DECOR", typeof(Panel)));

                DataSelectionTabDecorStripe.FGC = dataselectDecor.ForegroundColour;
                DataSelectionTabDecorStripe.BGC = dataselectDecor.BackgroundColour;

                SettingsTabDecorStripe.FGC = settingsDecor.ForegroundColour;
                SettingsTabDecorStripe.BGC = settingsDecor.BackgroundColour;


                // Top Level Page Tabs Theme
                //

                Button topLevelPageTab = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_TOP_LEVEL_PAGE_TAB", typeof(Button)));
                Button topLevelPageTabHover = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_TOP_LEVEL_PAGE_TAB_HOVER", typeof(Button)));
                Button topLevelPageTabSelected = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_TOP_LEVEL_PAGE_TAB_SELECTED", typeof(Button)));
                Button topLevelPageTabDisabled = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_TOP_LEVEL_PAGE_TAB_DISABLED", typeof(Button)));

                TopLevelTab.Normal.FGC = topLevelPageTab.ForegroundColour;
                TopLevelTab.Normal.BGC = topLevelPageTab.BackgroundColour;

                TopLevelTab.Hover.FGC = topLevelPageTabHover.ForegroundColour;
                TopLevelTab.Hover.BGC = topLevelPageTabHover.BackgroundColour;

                TopLevelTab.Selected.FGC = topLevelPageTabSelected.ForegroundColour;
                TopLevelTab.Selected.BGC = topLevelPageTabSelected.BackgroundColour;

                // TabTheme.Disabled starts as the shared static Theme.DISABLED, so the tabs get
                // their own before their colours are set, and the other buttons keep the shared one.
                TopLevelTab.Disabled = new Theme();
                TopLevelTab.Disabled.FGC = topLevelPageTabDisabled.ForegroundColour;
                TopLevelTab.Disabled.BGC = topLevelPageTabDisabled.BackgroundColour;


                // Second Level Page Tabs Theme
                //

                Button secondLevelPageTab = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_SECOND_LEVEL_PAGE_TAB", typeof(Button)));
                Button secondLevelPageTabHover = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_SECOND_LEVEL_PAGE_TAB_HOVER", typeof(Button)));
                Button secondLevelPageTabSelected = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_SECOND_LEVEL_PAGE_TAB_SELECTED", typeof(Button)));
                Button secondLevelPageTabDisabled = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_SECOND_LEVEL_PAGE_TAB_DISABLED", typeof(Button)));

                SecondLevelTab.Normal.FGC = secondLevelPageTab.ForegroundColour;
                SecondLevelTab.Normal.BGC = secondLevelPageTab.BackgroundColour;

                SecondLevelTab.Hover.FGC = secondLevelPageTabHover.ForegroundColour;
                SecondLevelTab.Hover.BGC = secondLevelPageTabHover.BackgroundColour;

                SecondLevelTab.Selected.FGC = secondLevelPageTabSelected.ForegroundColour;
                SecondLevelTab.Selected.BGC = secondLevelPageTabSelected.BackgroundColour;

                // Like TopLevelTab, it gets its own Theme so that the shared Theme.DISABLED is
                // left unchanged.
                SecondLevelTab.Disabled = new Theme();
                SecondLevelTab.Disabled.FGC = secondLevelPageTabDisabled.ForegroundColour;
                SecondLevelTab.Disabled.BGC = secondLevelPageTabDisabled.BackgroundColour;


                // Main Window Space Info Bars
                //

                Panel spaceUsedByOthersBar = (Panel)(XmlResource.XrcCtrl(themeWindow, "THEME_SPACE_USED_OTHERS_BAR", typeof(Panel)));
                Panel spaceUsedByYouBar = (Panel)(XmlResource.XrcCtrl(themeWindow, "THEME_SPACE_USED_YOU_BAR", typeof(Panel)));
                Panel spaceFullBar = (Panel)(XmlResource.XrcCtrl(themeWindow, "THEME_SPACE_FULL_BAR", typeof(Panel)));
                Panel spaceSelectionBar = (Panel)(XmlResource.XrcCtrl(themeWindow, "THEME_SELECTION_BAR", typeof(Panel)));

                // LoadDefaults sets only the backgrounds of these bars, but a theme file gives
                // them a foreground as well.
                SpaceUserByOthers.FGC = spaceUsedByOthersBar.ForegroundColour;
                SpaceUserByOthers.BGC = spaceUsedByOthersBar.BackgroundColour;

                SpaceUserByYou.FGC = spaceUsedByYouBar.ForegroundColour;
                SpaceUserByYou.BGC = spaceUsedByYouBar.BackgroundColour;

                SpaceFull.FGC = spaceFullBar.ForegroundColour;
                SpaceFull.BGC = spaceFullBar.BackgroundColour;

                SpaceSelection.FGC = spaceSelectionBar.ForegroundColour;
                SpaceSelection.BGC = spaceSelectionBar.BackgroundColour;

                Panel workingstateBar = (Panel)(XmlResource.XrcCtrl(themeWindow, "THEME_WORKING_STATE_BAR", typeof(Panel)));

                WorkingStateBar.FGC = workingstateBar.ForegroundColour;
                WorkingStateBar.BGC = workingstateBar.BackgroundColour;

                Button blackbuttonHover = (Button)(XmlResource.XrcCtrl(themeWindow, "THEME_BLACK_BUTTON_HOVER", typeof(Button)));

                // Here too the file supplies a foreground, which LoadDefaults leaves unset.
                HoverColorOfBlackButton.FGC = blackbuttonHover.ForegroundColour;
                HoverColorOfBlackButton.BGC = blackbuttonHover.BackgroundColour;


                HyperlinkCtrl dashlink = (HyperlinkCtrl)(XmlResource.XrcCtrl(themeWindow, "THEME_DASH_HLINK", typeof(HyperlinkCtrl)));

                HyberLink.BGC = dashlink.BackgroundColour;
                HyberLink.FGC = dashlink.ForegroundColour;
                HyberLink.HoverColour = dashlink.HoverColor;
                HyberLink.NormalColour = dashlink.NormalColour;
                HyberLink.VisitedColour = dashlink.VisitedColour;

                // Set last, so it becomes true only when every lookup and assignment above has
                // succeeded.
                m_bIsThemed = true;
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("--- Exception .. Failed to Load Theme : {0}", e);
                return false;
            }
        }

        /// <summary>
        /// Private, so instances come only from Get(). The field initializers below run here, so a
        /// fresh instance holds their values until a loader overwrites them.
        /// </summary>
        private Themer() { }

        private System.Drawing.Color _ColorButtonText = System.Drawing.Color.White;

        private bool m_bIsThemed = false;

        /// <summary>
        /// Colour takes red, green and blue components from 0 to 255. These statics are the
        /// built-in palette that LoadDefaults draws from.
        /// </summary>
        private static readonly Colour _ColorButtonBlue = new Colour(0, 114, 198);
        private static readonly Colour _ColorBlueButtonHover = new Colour(43, 144, 219);

        private static readonly Colour _ColorButtonYellow = new Colour(231, 141, 0);
        private static readonly Colour _ColorYellowButtonHover = new Colour(229, 156, 40);

        private static readonly Colour _ColorButtonOrange = new Colour(217, 75, 31);
        private static readonly Colour _ColorOrangeButtonHover = new Colour(216, 94, 56);

        private static readonly Colour _ColorButtonDisabled = new Colour(166, 166, 166);

        private static readonly Colour _ColorButtonBlack = new Colour(38, 38, 38);
        private static readonly Colour _ColorBlackButtonHover = new Colour(56, 56, 56);

        private static readonly Colour _ColorBlueSelectedTab = new Colour(43, 144, 219);
        private static readonly Colour _ColorBlueNotSelectedTab = new Colour(17, 100, 161);

        private static readonly Colour _ColorYellowSelectedTab = new Colour(255, 180, 0);
        private static readonly Colour _ColorYellowNotSelectedTab = new Colour(192, 114, 0);

        private static readonly Colour _ColorGrayNotSelectedTab = new Colour(100, 100, 100);

        private static readonly Colour _SSHoverColor = new Colour(247, 247, 247);
        /// <summary>
        /// Neither loader touches this field, SettingsPageButtonsBackground or
        /// COLOR_NAVIGATION_BTN_BLACK_BG, so they keep their palette values whatever theme is
        /// loaded.
        /// </summary>
        public Colour SmartSelectionsHoverColor = _SSHoverColor;

        private static readonly Colour _NotProtectedColor = new Colour(237, 58, 60);
        private static readonly Colour _SemiProtectedColor = new Colour(231, 125, 0);
        private static readonly Colour _ProtectedColor = new Colour(0, 153, 70);
        private static readonly Colour _ProtectionDimmed = new Colour(215, 215, 215);

        public Theme HoverColorOfBlackButton = new Theme();

        public Theme SpaceUserByOthers = new Theme();
        public Theme SpaceUserByYou = new Theme();
        public Theme SpaceFull = new Theme();
        public Theme SpaceSelection = new Theme();
        /// <summary>
        /// This (0, 114, 194) background lasts only until LoadDefaults replaces it with
        /// _ColorButtonBlue, which is (0, 114, 198).
        /// </summary>
        public Theme WorkingStateBar = new Theme() { BGC = new Colour(0, 114, 194) };

        public HyberlikTheme HyberLink = new HyberlikTheme();

        public TabTheme MainButton = new TabTheme();
        public TabTheme OCRButton = new TabTheme();
        public TabTheme Dash_DataSelection_Button = new TabTheme();
        public TabTheme Dash_Settings_Button = new TabTheme();
        public TabTheme Dash_Restore_Button = new TabTheme();
        public TabTheme BuyMoreSpace = new TabTheme();
        public TabTheme TopLevelTab = new TabTheme();
        public TabTheme SecondLevelTab = new TabTheme();

        public Theme DataSelectionTabDecorStripe = new Theme();
        public Theme SettingsTabDecorStripe = new Theme();

        public Theme Protected = new Theme();
        public Theme SemiProtected = new Theme();
        public Theme NotProtected = new Theme();
        public Theme ProtectionDimmed = new Theme();

        public Colour SettingsPageButtonsBackground = _ColorGrayNotSelectedTab;

        /// <summary>
        /// A foreground and background colour pair that both loaders fill; either one may be left
        /// at its initial value when a loader sets only the other.
        /// </summary>
        public class Theme
        {
            private Colour bg;
            private Colour fg;

            public Colour BGC
            {
                get { return bg; }
                set { bg = value; }
            }
            public Colour FGC
            {
                get { return fg; }
                set { fg = value; }
            }

            public Theme() { }
            /// <summary>
            /// Grey background (166, 166, 166) with darker grey text (95, 95, 95). It is a single
            /// static, mutable instance.
            /// </summary>
            public static Theme DISABLED = new Theme { BGC = new Colour(166, 166, 166), FGC = new Colour(95, 95, 95) };
        }

        /// <summary>
        /// Colours for each state of a control. Normal, Hover and Selected are separate objects for
        /// each instance, but Disabled starts out shared.
        /// </summary>
        public class TabTheme
        {
            public Theme Normal = new Theme();
            public Theme Hover = new Theme();
            public Theme Selected = new Theme();
            /// <summary>
            /// Every TabTheme starts with this same object. Writing FGC or BGC through one tab's
            /// Disabled therefore changes it for all of them, so assign a new Theme first, as
            /// Load(Window) does.
            /// </summary>
            public Theme Disabled = Theme.DISABLED;
        }

        /// <summary>
        /// Plain link colour fields with no starting values of their own; the loaders fill them.
        /// </summary>
        public class HyberlikTheme
        {
            public Colour FGC;
            public Colour BGC;
            public Colour NormalColour;
            public Colour VisitedColour;
            public Colour HoverColour;
        }

        // Accute theming
        //
        public static Colour COLOR_NAVIGATION_BTN_BLACK_BG = new Colour(47, 47, 47);
        private static Colour _ColorHyperlinkNormal = new Colour(0, 114, 198);
        private static Colour _ColorHyperlinkHoverActive = new Colour(106, 116, 218);
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below
        /// _ColorHyperlinkNormal or it would read that field before it is set. Visited links
        /// therefore look the same as normal ones under the defaults.
        /// </summary>
        private static Colour _ColorHyperlinkVisited = _ColorHyperlinkNormal;

        private static readonly Colour _ColorDarkGreenForOCR = new Colour(1, 136, 81);
        private static readonly Colour _ColorDashSettingsOrange = new Colour(231, 141, 0);
        private static readonly Colour _ColorDashRestoreDarkOrange = new Colour(217, 75, 31);
        private static readonly Colour _ColorDashDarkBlue = new Colour(0, 74, 125);

        private static readonly Colour _ColorRedButton = new Colour(244, 76, 77);
        /// <summary>
        /// This is the same RGB as _ColorRedButton, so under the defaults BuyMoreSpace shows no
        /// change on hover.
        /// </summary>
        private static readonly Colour _ColorRedButtonHover = new Colour(244, 76, 77);

        private static readonly Colour _ColorUsedByOthersBar = new Colour(255, 153, 43);
        private static readonly Colour _ColorUsedByYouBar = new Colour(0, 114, 198);
        private static readonly Colour _ColorSpaceFull = new Colour(237, 58, 60);
        private static readonly Colour _ColorSelectionBar = new Colour(50, 145, 215);


    }
}
