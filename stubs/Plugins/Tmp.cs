public class PluginsPlaceholder0 {}
