public class CustomLanguageMenuItem : CustomEnumMenuItem {
}
