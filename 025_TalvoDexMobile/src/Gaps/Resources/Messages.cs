namespace TalvoDex.Mobile.Resources.Messages;

/// <summary>
/// Gap (missing from the first commit): texts and keys of the tips (content library) screens, in the namespace that
/// TipsViewerViewModel imports. <see cref="Title"/> is the viewer's title.
/// </summary>
public static class MyTips
{
    public const string Title = "Tips";
}

/// <summary>
/// Gap (missing from the first commit): the navigation key under which MyTipsViewModel hands TipsViewerViewModel the
/// address of the document to show.
/// </summary>
public static class Content
{
    public const string DocumentUrl = nameof(DocumentUrl);
}
