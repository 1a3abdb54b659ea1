// Stand-in for .NET MAUI: small parts of namespaces that the project's files import (shapes, layout enums, permissions). No drawing or layout; written for TalvoDex.Mobile.
namespace Microsoft.Maui.Controls.Shapes
{
    public abstract class Shape : View { }

    public class RoundRectangle : Shape
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(RoundRectangle), default(CornerRadius));
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty)!; set => SetValue(CornerRadiusProperty, value); }
    }
}

namespace Microsoft.Maui.Layouts
{
    public enum FlexDirection { Row, RowReverse, Column, ColumnReverse }

    [Flags]
    public enum AbsoluteLayoutFlags { None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8, PositionProportional = 3, SizeProportional = 12, All = 15 }
}

namespace Microsoft.Maui.ApplicationModel
{
    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted, Limited }

    /// <summary>Every permission is granted on this machine.</summary>
    public static class Permissions
    {
        public abstract class BasePermission
        {
            /// <summary>
            /// In this stub the status is always Granted and no check is made; in .NET MAUI the
            /// status comes from the platform and can be Denied, Restricted or another value.
            /// </summary>
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }
        public sealed class Camera : BasePermission { }
        public sealed class LocationWhenInUse : BasePermission { }
        public sealed class StorageRead : BasePermission { }
        public sealed class StorageWrite : BasePermission { }
        public sealed class Photos : BasePermission { }
        public sealed class PostNotifications : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();
    }
}
