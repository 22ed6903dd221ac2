using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UI = UnityEngine.UI;

public class BankItem : MonoBehaviour {
    public UIWidget container;
    public UITexture icon;
    public UILabel amount;
    public UILabel price;
    public UISprite line;

    private BankData _bankData;
    private UM_InAppProduct _productData;

    private int _posNumber;
    private bool _showLine;

    // на вход приходит информация о данном пункте и его номер (для отображения линии разделения в пунктах)
    public void SetData(BankData bankData, int posNumber, bool showLine) {
        _bankData = bankData;
        _posNumber = posNumber;
        _showLine = showLine;

        // получаем информацию о продукте
        _productData = UM_InAppPurchaseManager.GetProductById(_bankData.key);

        UpdateItem();
    }

    // обновление
    public void UpdateItem() {
        // если ошибка апдейта или нет информации о данном продукте с сервера
        if (_bankData == null || _productData == null) {
            return;
        }

        amount.text = _bankData.moneyCount.ToString();
        price.text = _productData.LocalizedPrice;

        string path = GetIconPath();

        icon.mainTexture = Resources.Load(path) as Texture;

        // The line is always hidden here; RefreshLine shows it when showLine is set.
        NGUITools.SetActive(line.gameObject, false);
    }

    // получаем путь к иконке продукта (магазин) по номеру пункта
    private string GetIconPath() {
        // Positions above 6 all share the icon bank_pos6.
        string iconName = "bank_pos" + Mathf.Min(_posNumber, 6).ToString();
        return String.Format("{0}/{1}", ImageDefinitions.PathToBank, iconName);
    }

    // перезапускаем линию
    public void RefreshLine() {
        NGUITools.SetActive(line.gameObject, _showLine);
    }

    private IEnumerator UpdateLine() {
        yield return null;

        NGUITools.SetActive(line.gameObject, false);
    }

    // делаем покупку
    public void OnBtnClick() {
        // Tapping does nothing until the product info has loaded.
        if (_bankData == null || _productData == null) {
            return;
        }

        BankController.Get.PurchaseMoney(_productData.id);
    }
}
