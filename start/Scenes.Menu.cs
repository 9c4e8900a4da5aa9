// The title and the menu: the MainTitle and Menu scenes, and the menu prefabs every MenuManager
// instantiates (MenuManager.loadMenus, MenuHandler.populateOptions) with the objects they look up.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Registered once at boot: the pause and victory menus of other scenes use them too.</summary>
    static void MenuPrefabs()
    {
        GameObject view = Prefab("Menu");
        Child(view, "Options");
        // Three objects nest here: a cursor "Cursor" under the view, a localized "UnlockTm" text
        // under the cursor, and a localized "Shadow" text under "UnlockTm". Each inner call's
        // result is the parent of the next.
        MenuText(MenuText(MenuCursor(view, "Cursor"), "UnlockTm").gameObject, "Shadow");
        view.AddComponent<MenuHandler>();

        // The last argument decides whether the item gets a "Label" text child. The two plain
        // items have none; the value, multi-value, language and slider items get one.
        MenuItemPrefab("MenuItem", typeof(CustomMenuItem), false);
        MenuItemPrefab("MenuControllerItem", typeof(CustomMenuItem), false);
        MenuItemPrefab("MenuValueItem", typeof(CustomNumericMenuItem), true);
        MenuItemPrefab("MenuMultiValueItem", typeof(CustomEnumMenuItem), true);
        MenuItemPrefab("MenuLanguageItem", typeof(CustomLanguageMenuItem), true);
        // The slider is the only item with extra children: a "Frame" sprite and a clipped "Bar"
        // sprite.
        GameObject slider = MenuItemPrefab("MenuSliderItem", typeof(CustomSliderMenuItem), true);
        Child(slider, "Frame", typeof(tk2dSprite));
        Child(slider, "Bar", typeof(tk2dClippedSprite));

        // The card of AchievementSceneManager's lists.
        GameObject card = Prefab("Achievement");
        Child(card, "Lock", typeof(tk2dSprite));
        GameObject ok = Child(card, "BG_OK", typeof(tk2dSprite));
        // The loop runs i = 1, 2, 3, so it creates "Star1", "Star2" and "Star3" under "BG_OK".
        for (int i = 1; i < 4; i++) Child(ok, "Star" + i, typeof(tk2dSprite));
        GameObject ko = Child(card, "BG_KO", typeof(tk2dSprite));
        // This builds a chain: "Progress" under "BG_KO", and a clipped "ProgressBar" under
        // "Progress".
        Child(Child(ko, "Progress", typeof(tk2dSprite)), "ProgressBar", typeof(tk2dClippedSprite));
        MenuText(ko, "ProgressText");
        foreach (string text in new[] { "Title", "Description", "Unlocks" }) Child(card, text, typeof(tk2dTextMesh));
        // FindChild finds "Unlocks" only because the loop above made it a direct child of the
        // card.
        card.transform.FindChild("Unlocks").GetComponent<tk2dTextMesh>().text = "%";
        GameObject icon = Child(card, "Icon", typeof(tk2dSprite), typeof(tk2dSpriteCollectionData));
        // Child adds both components in one call, so the sprite can point at the collection data
        // on its own object.
        icon.GetComponent<tk2dSprite>().Collection = icon.GetComponent<tk2dSpriteCollectionData>();
        // AchievementView is added last, once every child is in place.
        card.AddComponent<AchievementView>();
    }

    static void MainTitle()
    {
        Fade("FadePixelScreen");
        // The GUI camera a pad's plugged or unplugged notice (SystemMessage) is shown on.
        new GameObject("tk2dGUICamera").AddComponent<Camera>().gameObject.AddComponent<tk2dCamera>();
        new GameObject("MainTitleManager").AddComponent<MainTitleManager>();
    }

    /// <summary>Panels start inactive, as PanelManager leaves them; each wakes when first shown.</summary>
    static void MenuScene()
    {
        Fade("FadePixelScreen");
        Fade("FadePixel");
        new GameObject("tk2dGUICamera").AddComponent<Camera>().gameObject.AddComponent<tk2dCamera>();
        var root = new GameObject("PanelManager");
        root.SetActive(false);
        var panels = root.AddComponent<MenuPanelManager>();

        GameObject main = MenuPanel(root, "PanelMenu");
        // The panel is inactive, so this MenuManager's Awake waits until the panel itself is
        // shown.
        MenuManagerNode(main, true);
        main.AddComponent<PanelHandler>().m_MenuToLoad = "Main";

        // Anchors and titles AchievementSceneManager finds by name; the menu comes first, as it
        // reads the menus on waking.
        GameObject achievements = MenuPanel(root, "PanelAchievements");
        MenuManagerNode(achievements, true);
        foreach (string title in new[] { "TitleAchievements", "TitleUnlockables" }) Child(Child(achievements, title, typeof(tk2dSprite)), "Text", typeof(tk2dTextMesh));
        Child(achievements, "TopAchievement", typeof(tk2dSprite));
        Child(achievements, "BottomAchievement", typeof(tk2dSprite));
        MenuCursor(Child(achievements, "CursorBar", typeof(tk2dSprite)), "Cursor");
        foreach (string anchor in new[] { "CursorBarAnchor", "AchievementsAnchor", "AnchorTitleLeft", "AnchorTitleRight", "AnchorTitleCenter" }) Child(achievements, anchor);
        // The anchors sit 80 units apart going down. For example, i = 2 gives "Anchor2" at (0,
        // -160, 0).
        for (int i = 0; i < 4; i++) Child(achievements, "Anchor" + i).transform.localPosition = Vector3.down * 80 * i;
        Child(achievements, "AchievementSceneManager", typeof(AchievementSceneManager));

        GameObject controls = MenuPanel(root, "PanelControls");
        MenuManagerNode(controls, true);
        Child(controls, "ControllerSceneManager", typeof(ControllerSceneManager));

        GameObject credits = MenuPanel(root, "PanelCredits");
        credits.AddComponent<CreditsManager>();

        // The custom screen builds its one menu itself, into the handler set on its MenuManager.
        GameObject custom = MenuPanel(root, "PanelCustom");
        MenuManager customMenus = MenuManagerNode(custom, false);
        // This makes "Custom0" to "Custom3", each with its own "Selected" sprite.
        for (int i = 0; i < 4; i++) Child(Child(custom, "Custom" + i, typeof(tk2dTextMesh)), "Selected", typeof(tk2dSprite));
        Child(custom, "StartSelectTm", typeof(tk2dTextMesh));
        GameObject handler = Child(custom, "CustomMenu");
        GameObject rows = Child(handler, "Options");
        MenuCursor(handler, "Cursor");
        // No flags are given, so each CustomGameItem keeps its own default m_Flag and m_Default.
        ToggleRow(rows, "Items", "#CUSTOM_ITEMS#", 2, new[] { "grenade", "mine", "sticky", "dynamite", "rocket", "boomarang" }, null);
        // Ids and flags are paired by index, so the flag array must be at least as long as the id
        // array. Row 3 puts the row at y = -102.
        ToggleRow(rows, "Rules", "#CUSTOM_RULES#", 3, new[] { "DEATH", "MELEE", "CRATES", "SHIELD", "SUPER" },
            new[] { ConstantDefs.FLAG_SUDDENTDEATH, ConstantDefs.FLAG_ONLYMELEE, ConstantDefs.FLAG_HASCRATES, ConstantDefs.FLAG_CANSHIELD, ConstantDefs.FLAG_CANUSESUPER });
        // The handler's component is added only after its "Options" rows and "Cursor" exist under
        // it.
        customMenus.currentMenuView = handler.AddComponent<CustomGameMenuHandler>();
        Child(custom, "CustomGameManager", typeof(CustomGameManager));

        // The list is assigned while the root is still inactive, so it is in place before
        // MenuPanelManager wakes.
        panels.m_panels = new List<GameObject> { main, achievements, controls, credits, custom };
        // Activating the root wakes the panel manager. Each panel stays inactive because MenuPanel
        // switched it off.
        root.SetActive(true);
    }

    /// <summary>A MenuManager with the title, container and slide anchors its Awake finds.</summary>
    static MenuManager MenuManagerNode(GameObject a_parent, bool a_views)
    {
        // A null parent makes the MenuManager a root-level object rather than a child.
        GameObject go = a_parent == null ? new GameObject("MenuManager") : Child(a_parent, "MenuManager");
        // This builds the title chain: "AnchorTitle", then the "Title" text under it, then the
        // "Bar" sprite under the text.
        Child(MenuText(Child(go, "AnchorTitle"), "Title").gameObject, "Bar", typeof(tk2dSprite));
        Child(go, "Menus");
        // The left and right anchors sit 1000 units either side of the centre anchor.
        Child(go, "AnchorLeft").transform.localPosition = Vector3.left * 1000;
        Child(go, "AnchorRight").transform.localPosition = Vector3.right * 1000;
        Child(go, "AnchorCenter");
        // Deactivating the object before AddComponent lets m_AutomaticLoadMenus be set before
        // Awake. SetActive(true) then runs Awake at once only if every parent is active; otherwise
        // Awake waits.
        go.SetActive(false);
        var menus = go.AddComponent<MenuManager>();
        menus.m_AutomaticLoadMenus = a_views;
        go.SetActive(true);
        return menus;
    }

    static GameObject MenuPanel(GameObject a_root, string a_name)
    {
        GameObject panel = Child(a_root, a_name);
        panel.SetActive(false);
        return panel;
    }

    static GameObject MenuItemPrefab(string a_name, Type a_item, bool a_label)
    {
        GameObject item = Prefab(a_name);
        // The item's own text gets the "%1" template, the same one MenuText uses for child texts.
        LocalizedMesh(item, "%1");
        // The item component is added after its text components, so they already exist on the
        // object.
        item.AddComponent(a_item);
        Child(item, "Anchor");
        if (a_label) MenuText(item, "Label");
        return item;
    }

    /// <summary>A custom-screen row: its label, the cursor anchor and one toggle per id (a flag when flags are given).</summary>
    static void ToggleRow(GameObject a_parent, string a_name, string a_label, int a_row, string[] a_ids, int[] a_flags)
    {
        GameObject row = Child(a_parent, a_name);
        // Rows are spaced 34 units apart going down. For example, a_row 2 puts the row at y = -68.
        row.transform.localPosition = Vector3.down * 34 * a_row;
        LocalizedMesh(row, a_label);
        Child(row, "Anchor");
        GameObject options = Child(row, "Options");
        for (int i = 0; i < a_ids.Length; i++)
        {
            GameObject toggle = Child(options, a_ids[i], typeof(tk2dSprite));
            // The toggles are spaced 50 units apart, starting at x = 100. For example, i = 3 gives
            // x = 250.
            toggle.transform.localPosition = Vector3.right * (100 + 50 * i);
            Child(toggle, "Lock", typeof(tk2dSprite));
            var item = toggle.AddComponent<CustomGameItem>();
            item.m_Id = a_ids[i];
            if (a_flags != null)
            {
                item.m_Flag = a_flags[i];
                // Every flag but sudden death and melee-only starts on. In the rules row, that
                // leaves crates, shield and super set to true.
                item.m_Default = a_flags[i] != ConstantDefs.FLAG_SUDDENTDEATH && a_flags[i] != ConstantDefs.FLAG_ONLYMELEE;
            }
        }
        // MenuCustomCategories is added once the row's label, anchor and toggles all exist.
        row.AddComponent<MenuCustomCategories>();
    }

    static GameObject MenuCursor(GameObject a_parent, string a_name)
    {
        return Child(a_parent, a_name, typeof(tk2dSlicedSprite), typeof(MenuCursorHandler));
    }

    /// <summary>A localized text whose template is its parameter.</summary>
    static LocalizedText MenuText(GameObject a_parent, string a_name)
    {
        return LocalizedMesh(Child(a_parent, a_name), "%1");
    }

    /// <summary>Its serialized fields filled as the editor holds them, so it works before its own Awake.</summary>
    static LocalizedText LocalizedMesh(GameObject a_go, string a_template)
    {
        var mesh = a_go.AddComponent<tk2dTextMesh>();
        mesh.text = a_template;
        var text = a_go.AddComponent<LocalizedText>();
        // The LocalizedText is wired to the mesh on the same object. Its initial text repeats the
        // template, so both start out with the same string.
        text.m_text = mesh;
        text.m_initialText = a_template;
        return text;
    }
}
