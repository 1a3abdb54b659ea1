using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Maui.Graphics;

namespace TalvoDex.Mobile.Shared;

/// <summary>
/// Gap (missing from the first commit): the password rules of the sign-up and change-password screens. The callers
/// pass the rules in the order of ASP.NET Identity's password options (length, unique characters, symbol, digit,
/// lowercase, uppercase), and show the strength (0 to 5) as a bar colour, a level (strength × 20 %) and a label,
/// as SignUpB2CView.SetStrongPasswordLevel does.
/// </summary>
public static class PasswordSecurityCheckHelper
{
    public static bool IsValidPassword(string password, int requiredLength, int requiredUniqueChars, bool requireNonAlphanumeric,
        bool requireDigit, bool requireLowercase, bool requireUppercase)
    {
        if (string.IsNullOrEmpty(password) || password.Length < requiredLength) return false;
        if (password.Distinct().Count() < requiredUniqueChars) return false;
        if (requireNonAlphanumeric && password.All(char.IsLetterOrDigit)) return false;
        if (requireDigit && !password.Any(char.IsDigit)) return false;
        if (requireLowercase && !password.Any(char.IsLower)) return false;
        if (requireUppercase && !password.Any(char.IsUpper)) return false;
        return true;
    }

    /// <summary>One point each: at least 8 characters, a lowercase letter, an uppercase letter, a digit, a symbol.</summary>
    public static int GetPasswordStrength(string password)
    {
        if (string.IsNullOrEmpty(password)) return 0;
        int strength = 0;
        if (password.Length >= 8) strength++;
        if (password.Any(char.IsLower)) strength++;
        if (password.Any(char.IsUpper)) strength++;
        if (password.Any(char.IsDigit)) strength++;
        if (password.Any(c => !char.IsLetterOrDigit(c))) strength++;
        return strength;
    }

    /// <summary>Sets the strength bar's colour, level and label on the view model.</summary>
    public static void SetStrongPasswordLevelControls<T>(T viewModel, int strength, Expression<Func<T, Color>> barColor,
        Expression<Func<T, decimal>> level, Expression<Func<T, string>> label)
    {
        Set(viewModel, barColor, strength == 5 ? Colors.Green : strength == 4 ? Colors.Blue : strength > 1 ? Colors.Orange : Colors.Red);
        Set(viewModel, level, ((decimal)strength) * 20 / 100);
        Set(viewModel, label, strength == 5 ? "Fuerte" : strength == 4 ? "Buena" : strength > 1 ? "Medio" : strength > 0 ? "Debil" : "Muy debil");
    }

    private static void Set<T, TValue>(T viewModel, Expression<Func<T, TValue>> property, TValue value)
    {
        if (property.Body is MemberExpression { Member: PropertyInfo info })
            info.SetValue(viewModel, value);
    }
}
