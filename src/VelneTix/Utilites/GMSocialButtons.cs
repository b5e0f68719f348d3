namespace VelneTix.Utilites {
  using UnityEngine;
  using UnityEngine.UI;

  /// <summary>
  /// Скрипт весит на кнопки соц-сетей в меню. Назначает всем кнопкам ссылки, по которым надо переходить при клике на них.
  /// </summary>
  public class GMSocialButtons : MonoBehaviour {

    [Tooltip("Ссылка на приложение для iOS")]
    public string ios_identifier;

    [Tooltip("Заголовок приложения")]
    public string title;

    [Tooltip("Описание приложения")]
    public string description;

    #region Константы

    /// <summary>
    /// Констатнта обязательной основной ссылки iOS
    /// </summary>
    private const string IOS_URL_CONSTANT_PART = "";

    /// <summary>
    /// Констатнта обязательной основной ссылки Android
    /// </summary>
    private const string ANDROID_URL_CONSTANT_PART = "";
    #endregion

    #region Кнопки
    [Header("Button refs")]
    public Button facebookButton;
    public Button vkButton;
    public Button privacyButton;
    #endregion

    private string bundle;
    private string privacyButtonURL;

    /// <summary>
    /// bundle has to be set before the URL getters run, since they append it.
    /// </summary>
    void Start() {
      bundle = Application.identifier;
      SetUpButton(privacyButton, GetPrivacyURL());
      SetUpButton(facebookButton, GetFacebookURL());
      SetUpButton(vkButton, GetVkURL()); 
    }

    /// <summary>
    /// Метод устанавливает кнопке ссылку
    /// </summary>
    /// <param name="button">Кнопка соц-сети</param>
    /// <param name="url">Ссылка</param>
    private void SetUpButton(Button button, string url) {
      // The url is captured when the button is set up, so later changes to title or description
      // have no effect.
      button.onClick.AddListener(() => Application.OpenURL(url));
    }

    /// <summary>
    /// Возвращает ссылку на VK
    /// </summary>
    /// <returns>Возвращает ссылку на VК</returns>
    private string GetVkURL() {
      string url = string.Empty;
      // The VK link appends the title and description as query parameters after the bundle id.
      url += ANDROID_URL_CONSTANT_PART + bundle;
      
      if(!string.IsNullOrEmpty(title)) {
        // The title and description are appended without URL escaping, so spaces or '&' in them
        // change the link.
        url += "&title=" + title;
      }
      if(!string.IsNullOrEmpty(description)) {
        url += "&description=" + description;
      }
      return url;
    }

    /// <summary>
    /// Возвращает ссылку на Facebook
    /// </summary>
    /// <returns>Возвращает ссылку на Facebook</returns>
    private string GetFacebookURL() {
      string url = string.Empty;
      url += ANDROID_URL_CONSTANT_PART + bundle;
      
      return url;
    } 

    private string GetPrivacyURL() {
      // The privacy link is just the constant, with no bundle id.
      return ANDROID_URL_CONSTANT_PART;
    }
    }
}
