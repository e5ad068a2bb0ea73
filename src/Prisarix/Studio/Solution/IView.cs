namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// A view is created empty, then bound to its document by Create.
	/// </summary>
	public interface IView
	{
        /// <summary>
        /// Возвращает объект с данными, для котопрого был
        /// создано данное представление.
        /// </summary>
        IDocument Document { get; }

        /// <summary>
        /// Создает представление для указанного объекта с данными.
        /// </summary>
        void Create(IDocument document);

        /// <summary>
        /// Возникает при активации представления вызовом ShowWindow.
        /// </summary>
        void OnActivate();

        /// <summary>
        /// Актуализирует данные в представлении или перерисовывает
        /// представление, если данные были изменены.
        /// </summary>
        void Update();
    }
}
