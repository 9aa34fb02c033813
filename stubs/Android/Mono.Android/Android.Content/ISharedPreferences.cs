// Stand-in for Mono.Android: Android.Content.ISharedPreferences and ISharedPreferencesEditor, the app's settings store.
namespace Android.Content
{
    public partial interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        string GetString(string key, string defValue);
    }

    public partial interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutString(string key, string value);

        bool Commit();
    }
}
