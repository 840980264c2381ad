using UnityEngine;

/// <summary>
/// Static fields survive scene loads, which is how the logged-in user reaches the next scene; they
/// last until ClearSession or the process exits.
/// </summary>
public static class SessionData
{
    private static string _email;
    private static string _password;
    private static string _userType; // "player" или "prepod"
    private static object _userData; // Сохраняет объект пользователя для использования на последующих сценах

    // Сохранение данных в SessionData
    public static void SaveSessionData(string email, string password, string userType, object userData)
    {
        _email = email;
        _password = password;
        _userType = userType;
        _userData = userData;
    }

    // Получить email
    public static string GetEmail()
    {
        return _email;
    }

    // Получить пароль
    public static string GetPassword()
    {
        return _password;
    }

    // Получить тип пользователя
    public static string GetUserType()
    {
        return _userType;
    }

    // Получить данные пользователя (например, объект student или prepod)
    public static T GetUserData<T>() where T : class
    {
        // The as cast gives null on a type mismatch instead of throwing, so callers must
        // null-check the result.
        return _userData as T;
    }

    // Очистить данные (например, при выходе из аккаунта)
    public static void ClearSession()
    {
        _email = null;
        _password = null;
        _userType = null;
        _userData = null;
    }
}
