/*
 * Turns a chosen language into a full set of UI strings saved in PlayerPrefs, and drives a
 * horizontal language picker. Awake settles which language is active, sets the share link, then
 * calls AllTranslations. AllTranslations switches on the stored "SelectedLanguage" and passes one
 * row of strings to a group of small writer methods, each of which copies its arguments into fixed
 * PlayerPrefs keys. Update calls ControlSize every frame to enlarge and outline the Text nearest
 * this object's x position and to colour the active language. SelectLanguage is the click handler:
 * it stores the clicked object's name, marks the choice as made and rewrites every key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Other scripts read the keys written here by name, so a key string cannot be renamed on one side
/// only. The names of the language Text GameObjects double as language identifiers:
/// ChangeTextColour and SelectLanguage compare or store them directly against "SelectedLanguage".
/// </summary>
public class LanguageSelected : MonoBehaviour
{
	/// <summary>
	/// Text labels the picker scrolls through. In the "Settings" scene Awake appends every object
	/// tagged "Language" to whatever the inspector already assigned.
	/// </summary>
	public List<Text> languages;
	/// <summary>
	/// Language names compared with Application.systemLanguage.ToString() on first run, so each
	/// entry must be spelled exactly like the SystemLanguage enum name it should match.
	/// </summary>
	public List<string> availableLang;

	/// <summary>
	/// GameObject of the Text currently treated as picked. ControlSize sets it to the label within
	/// 120 units of this object horizontally and, on the next frame, scales and outlines it.
	/// </summary>
	public GameObject selectedLevel;

	/// <summary>
	/// TextManager components whose changeText flag SelectLanguage raises after a new language is
	/// picked.
	/// </summary>
	public List<TextManager> settingsText;
	/// <summary>
	/// Outline components on the language labels. ControlSize matches them to selectedLevel by
	/// GameObject name, not by list position.
	/// </summary>
	public List<Outline> languageOutline;
	/// <summary>
	/// Share link appended to the "InGameShareEnd" text. It must be set before AllTranslations
	/// runs, or the concatenation in InGame adds nothing where the link should be.
	/// </summary>
	private string _linkOutUrl;

	/// <summary>
	/// Assigned in the inspector; SelectLanguage calls it last, after the new language is stored.
	/// </summary>
	[SerializeField]
	private FontManager _fontManager;

	/// <summary>
	/// The order matters: the picker lists are filled first, then the language is settled, then the
	/// link, and only then the strings, because AllTranslations reads both "SelectedLanguage" and
	/// _linkOutUrl.
	/// </summary>
	void Awake()
	{
		// Application.loadedLevelName gives the name of the loaded scene, so the tagged labels are
		// collected only when the picker scene is open.
		if (Application.loadedLevelName == "Settings") {
			// Each tagged object must carry both a Text and an Outline, since one GetComponent
			// result goes to each list.
			foreach (GameObject text in GameObject.FindGameObjectsWithTag("Language")) {
				languages.Add (text.GetComponent<Text> ());
				languageOutline.Add (text.GetComponent<Outline> ());
			}
		}

		// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install takes this
		// branch. SelectLanguage writes 1, after which the player's choice is never overwritten
		// here.
		if (PlayerPrefs.GetInt ("Chosen") == 0) {
			// The net effect is the system language if it appears anywhere in availableLang,
			// otherwise "English". Example: with availableLang {"English", "French"} and a French
			// system, the first pass writes "English", the second writes "French" and breaks. With
			// an empty list nothing is written.
			foreach (string language in availableLang) {
				if (Application.systemLanguage.ToString () == language) {
					PlayerPrefs.SetString ("SelectedLanguage", Application.systemLanguage.ToString ());
					break;
				} else {
					// A mismatch writes the fallback on every pass; a later match overwrites it
					// and ends the loop.
					PlayerPrefs.SetString ("SelectedLanguage", "English");				
				}
			}
		}

		// Must run before AllTranslations, which bakes _linkOutUrl into the "InGameShareEnd"
		// string.
		DetermineLinkOut ();
		AllTranslations ();
	}

	/// <summary>
	/// Sets the fixed share link that InGame appends to the end of the share text.
	/// </summary>
	private void DetermineLinkOut()
	{
		_linkOutUrl = "http://link.example/share";
	}

	/// <summary>
	/// Runs the picker layout every frame, so selection follows the labels while they move.
	/// </summary>
	void Update()
	{
		ControlSize ();
	}

	/// <summary>
	/// Rewrites all UI text keys for the language in "SelectedLanguage". It is called from Awake
	/// and again from SelectLanguage, so a change of language takes effect by overwriting every key
	/// in place.
	/// </summary>
	void AllTranslations(){
		// End screen messages, English for every language
		EndScreenMessages (new string[] { "Well done!", "Great job!", "Stage cleared!", "Nice work!", "You rule the grid!", "Brilliant!", "Keep it up!", "Superb!", "On to the next one!" },
			new string[] { "So close!", "Try again!", "Don't give up!", "Almost there!", "Unlucky!", "Give it another go!", "You'll get it next time!", "Keep trying!", "Watch out for the enemies!", "Better luck next time!", "Not this time!", "One more try!" });
		// Each case passes positional strings, so argument order must match each helper's
		// parameter order exactly; a swapped pair lands under the wrong key. A value with no case
		// writes nothing here, and the keys keep whatever an earlier run stored, apart from the
		// end screen messages written just above.
		switch (PlayerPrefs.GetString ("SelectedLanguage")) {
		// Every case calls the same twelve helpers in the same order, so adding a language means
		// copying a whole case and keeping each argument count identical.
		case "English":
			//HomeScreen
			HomeScreen("Reclaim The Grid");
			//mainMenuScreen
			MainMenuScreens ("Please Don't Go.\nWe'll Miss You!", "Keep the game Free watch one video ad unlock the next set of levels", "Premium - No Ads \n& Unlock Checkpoints", "New Game", "Continue From Checkpoint");
			//Settings
			Settings ("Skip Tutorial", "Restore Purchases", "Mute Audio", "English", "German", "French", "Italian", "Dutch", "Your purchase has been restored");
			//MoreInfo
			MoreInfo ("Creating fun since 2001", "Be our friend", "Follow us", "Email us", "Visit our website", "All rights reserved");
			//InGame
			InGame ("Level", "Complete", "Level", "Score", "Best", "Do you want to go to this checkpoint?", "CheckPoint Unlocked!", "CheckPoint Reached!\nPremium Unlocks Checkpoints!", "In premium - click unlocked checkpoints to continue", "I reached level", "to play visit:", "Share with friends. \nGet 2 extra lives \non your next game.");
			//instructions
			Instructions ("Swipe Right", "Swipe Up", "Swipe Left", "You need 80% covered\nto complete the level\nSwipe to continue", "Replay Tutorial", "Don't Show Again");
			//instructionsPopup
			InstructionsPopup("Enemies", "Power Ups", "Bouncer", "Wall - Crawler", "Within Blocks", "Block-Eater", "LIGHTNING FAST", "SLOW MOTION", "INVINCIBILITY SHIELD", "LOCK ENEMIES");
			// more games
			MoreGames ("Try Some Of Our Other Games");
			// Rate Us
			RateUsPopup ("Rate Us", "Would you like to give the game a positive review?");
			// Final screen 
			FinalScreen ("TOTAL LEVELS PLAYED:", "TOTAL DEATHS:", "HARDEST LEVEL:", "GAME COMPLETE!", "SHARE RESULTS:");
			// hw lives 
			WatchAdForLivesText ("Lifeline – Earn 2 extra lives – watch an ad!", "Earn 2 extra lives for your next turn by watching an ad");
			break;
		case "French":
			HomeScreen ("Récupérer la grille");
			//mainMenuScreen
			MainMenuScreens ("S'il vous plaît, ne partez pas.\nVous allez nous manquer!", "GGKeep the game Free watch one video ad unlock the next set of levels", "Premium - Sans pub \n et débloquez les points de contrôle", "Nouveau jeu", "Continuer à partir du point de contrôle");
			//Settings
			Settings ("Ignorer le tutoriel", "Rétablir les achats", "Désactiver l'audio", "GGEnglish", "GGerman", "GGFrench", "GGItalian", "GGDutch", "Restauré");
			//MoreInfo
			MoreInfo ("Créant du divertissement depuis 2001", "Devenez notre ami", "Suivez-nous", "Envoyez-nous un e-mail", "Visitez notre site web", "Tous droits réservés");
			//InGame
			InGame ("Niveau", "Achevé", "Étape", "Score", "Meilleur", "Aller au point de contrôle ?", "Point de contrôle débloqué!", "Point de Contrôle atteint!\nPremium débloque les points de contrôle\u00A0!", "Dans la version premium\u00A0— cliquez sur les points de contrôle débloqués afin de continuer", "J'ai atteint le niveau", "en jouant à Rack Up. Pour jouer, rendez-vous sur\u00A0:", "Partagez avec ds amis. Obtenez 2 vies supplémentaires dans votre prochain jeu.");
			//instructions
			Instructions ("Glissez vers la droite", "Glissez vers le haut", "Glissez vers la gauche", "Vous devez recouvrir 80\u00A0% afin d'achever le glissement niveau pour continuer", "Rejouer le tutoriel", "Ne plus afficher");
			//instructionsPopup
			InstructionsPopup("Ennemis", "Super-pouvoirs", "Rebondisseur", "Rampant sur les murs", "Dans les blocs", "Mangeur de blocs", "Rapide comme la foudre", "Au ralenti", "Bouclier d'invincibilité", "Verrouiller des ennemis");
			// more games
			MoreGames ("Essayez quelques uns de nos autres jeux");
			// Rate Us
			RateUsPopup ("Évaluez-nous", "Souhaitez-vous faire une critique positive du jeu?");
			// Final screen 
			FinalScreen ("Total d'étapes jouées:", "Total de morts:", "Étape la plus difficile:", "Jeu achevé:", "Partagez les résultats:");
			// hw lives 
			WatchAdForLivesText ("Ligne vitale\u00A0— Gagnez 2 vies supplémentaires\u00A0— visionnez une pub!", "Gagnez 2 vies pour votre prochain tour en regardant une pub");
			break;
		case "Russian":
			HomeScreen ("Вернуть сеть");
			//mainMenuScreen
			MainMenuScreens ("Пожалуйста, не уходите.\n Мы будем скучать по вам!", "FFKeep the game Free watch one video ad unlock the next set of levels", "Премиум - Без объявлений \n и закрытых чекпоинтов", "Новая игра", "Продолжить с чекпоинта");
			//Settings
			Settings ("Пропустить обучение", "Восстановить покупки", "Отключить звук", "FFEnglish", "FFGerman", "FFFrench", "FFItalian", "FFDutch", "восстановлен");
			//MoreInfo
			MoreInfo ("Создаем радость с 2001 года", "Станьте нашим другом", "Подпишитесь на нас", "Напишите нам", "Посетите наш веб-сайт", "Все права защищены");
			//InGame
			InGame ("Уровень", "завершено", "уровней", "Счет", "Лучший:", "Перейти к пункту?", "Чекпоинт открыт!", "Вы достигли чекпоинта!\n Премиум разблокирует чекпоинты!", "На премиуме - нажмите на разблокированные чекпоинты для того, чтобы продолжить", "Я достиг уровня", "играя в Rack Up. Сыграть еще:", "Поделитесь с друзьями. Получите 2 дополнительные жизни для вашей следующей игры.");
			//instructions
			Instructions ("Провести вправо", "Провести вверх", "Провести влево", "Вам необходимо покрыть 80% для того, чтобы завершить проходить уровень для продолжения", "Повторить обучение", "Больше не показывать");
			//instructionsPopup
			InstructionsPopup("Враги", "Блоки питания", "Прыгун", "FFWall - Crawler", "Ползуны по стенам", "Поедатель блоков", "Молниеносный", "Медленное движение", "Щит невидимости", "Заблокировать врагов");
			// more games
			MoreGames ("Попробуйте другие игры");
			// Rate Us
			RateUsPopup ("Оцените нас", "Вы хотите дать игре положительный отзыв?");
			// Final screen 
			FinalScreen ("Всего пройдено уровней:", "Всего смертей:", "Самый тяжелый уровень:", "Игра завершена:", "Поделиться результатами:");
			// hw lives 
			WatchAdForLivesText ("Подсказка - заработать 2 дополнительные жизни - посмотреть объявление!", "Заработайте 2 жизни для вашего следующего хода, просмотрев объявление");
			break;
		case "Spanish":
			HomeScreen ("¡Reclama la cuadrícula!");
			//mainMenuScreen
			MainMenuScreens ("Por favor, no te vayas.\n ¡Te echaremos de menos!", "IIKeep the game Free watch one video ad unlock the next set of levels", "Premium - Sin anuncios y puntos \nde control desbloqueados", "Nuevo juego", "Continuar desde el punto de control");
			//Settings
			Settings ("Saltar tutorial", "Restaurar compras", "Silenciar audio", "IIEnglish", "IIGerman", "IIFrench", "IIItalian", "IIDutch", "Restaurada");
			//MoreInfo
			MoreInfo ("Creando diversión desde 2001", "Sé nuestro amigo", "Síguenos", "Envíanos un correo electrónico", "Visita nuestra página web", "Todos los derechos reservados");
			//InGame
			InGame ("Nivel", "Completo", "Nivel", "Puntuación", "Mejor puntuación:", "Ir al punto de control ?", "¡Punto de control desbloqueado!", "¡Punto de control alcanzado!\n ¡El premium desbloquea puntos de control!", "En premium - haz click en puntos de control desbloqueados para continuar", "Alcancé el nivel", "jugando en Rack Up. Para jugar visita:", "Comparte con amigos. Consigue dos vidas extras en tu próximo juego");
			//instructions
			Instructions ("Deslizar hacia la derecha", "Deslizar hacia arriba", "Deslizar hacia la izquierda", "Es necesario completar el 80% para continuar el nivel. Deslizar para continuar", "Repetir tutorial", "No mostrar de nuevo");
			//instructionsPopup
			InstructionsPopup("Enemigos", "Potenciadores", "Rebotadores", "Deslizadores de muro", "Dentro de los bloques", "Comebloques", "Velocidad rayo", "Cámara lenta", "Escudo de invencibilidad", "Bloquear enemigos");
			// more games
			MoreGames ("Prueba otros de nuestros juegos.");
			// Rate Us
			RateUsPopup ("Valóranos", "¿Te gustaría dar una valoración positiva al juego?");
			// Final screen 
			FinalScreen ("Número de niveles totales jugadas:", "Número de muertes totales:", "Nivel más duro:", "Juego completo:", "Compartir resultados:");
			// hw lives 
			WatchAdForLivesText ("Línea de vida - Gana dos vidas extras - ¡Mira el anuncio!", "Gana dos vidas para tu siguiente turno viendo un anuncio");
			break;
		case "Spanish (Latin)":
			HomeScreen ("Recuperar la cuadrícula");
			//mainMenuScreen
			MainMenuScreens ("¡Por favor no te vayas.\n Te extrañaremos!", "DDKeep the game Free watch one video ad unlock the next set of levels", "Premium, sin anuncios \ny desbloquea los puntos de control", "Nuevo juego", "Continuar desde el punto de control");
			//Settings
			Settings ("Saltar el tutorial", "Restaurar compras", "Silenciar el sonido", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "Restaurada");
			//MoreInfo
			MoreInfo ("Creando diversión desde 2001", "Sé nuestro amigo", "Síguenos", "Envíanos un email", "Visita nuestro sitio web", "Todos los derechos reservados");
			//InGame
			InGame ("Nivel", "Terminado", "Nivel", "Puntuación", "Mejor:", "Ir al punto de control?", "¡Puntos de control desbloqueados!", "¡Punto de control alcanzado!\n ¡Premium desbloquea puntos de control!", "¡Punto de control alcanzado! ¡Premium desbloquea puntos de control!", "Alcancé el nivel", "jugando Rack Up. Para jugar visita:", "Comparte con amigos. Consigue dos vidas adicionales en tu próximo juego.");
			//instructions
			Instructions ("Deslizar dedo a la derecha", "Deslizar dedo hacia arriba", "Deslizar dedo a la izquierda", "Necesitas el 80% cubierto para completar el paso de nivel para continuar", "Volver a reproducir el tutorial", "No volver a mostrar");
			//instructionsPopup
			InstructionsPopup("Enemigos", "Potenciadores", "Portero", "Trepador de muros", "Dentro de los bloques", "Comedor de bloque", "Velocidad de rayo", "Cámara lenta", "Escudo de invisibilidad", "Encerrar a los enemigos");
			// more games
			MoreGames ("Prueba algunos de nuestros juegos");
			// Rate Us
			RateUsPopup ("Califícanos", "¿Deseas darle a juego una evaluación positiva?");
			// Final screen 
			FinalScreen ("Total de etapas jugadas:", "Total de muertes:", "Epata más difícil:", "Juego terminado:", "Compartir los resultados:");
			// hw lives 
			WatchAdForLivesText ("Salvavidas. ¡Gana dos vidas adicionales, mira un anuncio!", "Gana dos vidas en tu próximo turno por mirar un anuncio");
			break;
		case "Portuguese":
			HomeScreen ("Reivindique a grade");
			//mainMenuScreen
			MainMenuScreens ("Por favor, não vá.\n Vamos sentir saudade!", "DDKeep the game Free watch one video ad unlock the next set of levels", "Premium – Sem anúncios e pontos \n de verificação desbloqueadoss", "Novo jogo", "Continuar a partir do ponto de verificação");
			//Settings
			Settings ("Pular Tutorial", "Restaurar compras", "Sem áudio", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "Restaurado!");
			//MoreInfo
			MoreInfo ("Criando diversão desde 2001", "Seja nosso amigo", "Siga-nos", "Escreva para nós", "Acesse nosso site", "Todos os direitos reservados");
			//InGame
			InGame ("Nível", "Concluído", "Nível", "Pontuação", "Melhor", "ir para o ponto de verificação ?", "Ponto de verificação desbloqueado!", "Ponto de verificação alcançado!\n Premium desbloqueia os pontos de verificação!", "Em premium, clique nos pontos de verificação desbloqueados para continuar", "Cheguei ao nível ", "jogando Rack Up. Para jogar, acesse:", "Compartilhe com seus amigos. Ganhe 2 vidas extras em seu próximo jogo.");
			//instructions
			Instructions ("Deslize para a direita", "Deslize para cima", "Deslize para a esquerda", "Você precisa de 80% cobertos para completar o nível deslize para continuar", "Repetir tutorial", "Não exibir novamente");
			//instructionsPopup
			InstructionsPopup("Inimigos", "Poderes", "Saltador", "Escalador de Paredes", "Dentro dos blocos", "Devorador de Blocos", "Velocidade da luz", "Câmera lenta", "Escudo de invencibilidade", "Bloquear inimigos");
			// more games
			MoreGames ("Experimente alguns de nossos outros jogos");
			// Rate Us
			RateUsPopup ("Avalie-nos", "Gostaria de dar uma avaliação positiva ao jogo?");
			// Final screen 
			FinalScreen ("Total de fases jogadas:", "Total de mortes:", "Fase mais difícil:", "Jogo concluído!", "Compartilhar resultados:");
			// hw lives 
			WatchAdForLivesText ("Salva-vidas: Ganhe 2 vidas extras por assistir a um anúncio!", "Ganhe 2 vidas para sua próxima jogada por assistir a um anúncio");
			break;
		case "Chinese (Simple)":
			HomeScreen ("收回领地");
			//mainMenuScreen
			MainMenuScreens ("请不要离开。\n 我们会想念你的！!", "DDKeep the game Free watch one video ad unlock the next set of levels", "高级—没有广告并且解锁检查点", "新游戏", "从检查点继续");
			//Settings
			Settings ("跳过教程", "恢复购买", "静音", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "恢复");
			//MoreInfo
			MoreInfo ("从 2001 年开始创造快乐", "成为好友", "成为粉丝", "给我们发电子邮件", "访问我们的网站", "保留所有权利");
			//InGame
			InGame ("等级", "完成", "等级", "分数", "最好", "去检查点？", "检查点解锁！", "达到检查点！\n高级解锁检查点！", "高级——点击解锁检查点继续", "我达到了以等级了", "Rack Up. 为了玩此游戏请访问：", "与朋友分享。在你下次游戏时得到 2 次额外生命。");
			//instructions
			Instructions ("向右划动", "向上划动", "向左划动", "你需要覆盖 80% 来完成这个等级，划动来继续", "重放教程", "不再显示");
			//instructionsPopup
			InstructionsPopup("敌人", "增益道具", "保镖", "爬墙者", "在街区内", "食块者", "快如闪电", "慢动作", "无敌盾", "锁住敌人");
			// more games
			MoreGames ("试玩我们的其它游戏");
			// Rate Us
			RateUsPopup ("给我们评分", "你希望给这个游戏一个正面的评价吗？");
			// Final screen 
			FinalScreen ("已玩的总等级：", "总死亡数：", "最难的等级：", "完成的游戏!", "分享结果：");
			// hw lives 
			WatchAdForLivesText ("生命线——赢取 2 次额外生命——观看一个广告！", "观看一个广告，在你下次玩的时候赢取 2 次生命");
			break;
		case "Chinese (Trad)":
			HomeScreen ("收復網格");
			//mainMenuScreen
			MainMenuScreens ("請別離開。\n我們會想念你的！", "DDKeep the game Free watch one video ad unlock the next set of levels", "Premium - 無廣告並解鎖儲存點", "新遊戲", "從儲存點繼續");
			//Settings
			Settings ("跳過教學", "回復購買", "靜音", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "恢復!");
			//MoreInfo
			MoreInfo ("2001 年起便製造歡樂", "成為我們的朋友", "追蹤我們", "寄信給我們", "前往網站", "保留所有權利");
			//InGame
			InGame ("關卡", "完成", "關卡", "分數", "最佳", "去檢查點？", "儲存點已解鎖！", "抵達儲存點！\n Premium 可解鎖儲存點！", "premium 中 - 點擊解鎖的儲存點以繼續", "我在 Rack Up 抵達關卡了", "要遊玩請前往：", "與朋友分享。在下次遊戲時獲得 2 次額外生命。");
			//instructions
			Instructions ("向右滑", "向上滑", "向左滑", "你需要 80% 的範圍來完成關卡掃蕩並繼續", "重播教學", "不要再顯示");
			//instructionsPopup
			InstructionsPopup("敵人", "強化道具", "彈跳者", "爬牆者", "有方塊", "方塊食客", "快如閃電", "慢動作", "無敵盾", "鎖定敵人");
			// more games
			MoreGames ("試試我們的其他遊戲");
			// Rate Us
			RateUsPopup ("為我們評分", "你想給這款遊戲正面的評價嗎？");
			// Final screen 
			FinalScreen ("遊玩總關卡：", "總死亡次數：", "最難的關卡：", "遊戲完成!", "分享結果");
			// hw lives 
			WatchAdForLivesText ("生命線 – 獲得 2 次額外生命 – 觀看廣告!", "觀看廣告來為你的下一回合取得 2 次生命");
			break;
		case "Arabic":
			HomeScreen ("ﺔﻜﺒﺸﻟﺍ ﺩﺮﺘﺳﺍ");
			//mainMenuScreen
			MainMenuScreens ("ﺐﻫﺬﺗ ﻻ ﻚﻠﻀﻓ ﻦﻣ ﻙﺪﻘﺘﻔﻨﺳ ", "DDKeep the game Free watch one video ad unlock the next set of levels", "ﺶﻴﺘﻔﺘﻟﺍ ﺰﺟﺍﻮﺣ ﺢﺘﻓﻭ ﺕﺎﻧﻼﻋﺇ ﺪﺟﻮﺗ ﻻ -ﻡﻮﻴﻤﻳﺮﺑ", "ﺓﺪﻳﺪﺟ ﺔﺒﻌﻟ", "ﺶﻴﺘﻔﺘﻟﺍ ﺰﺟﺎﺣ ﻦﻣ ﺔﻠﺻﺍﻮﻤﻟﺍ");
			//Settings
			Settings ("ﻲﻤﻴﻠﻌﺘﻟﺍ ﺱﺭﺪﻟﺍ ﻲﻄﺨﺗ", "ﺕﺎﻳﺮﺘﺸﻤﻟﺍ ﺓﺩﺎﻌﺘﺳﺍ", "ﺕﻮﺼﻟﺍ ﻢﺘﻛ", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "ﻢﻣﺮﻣ");
			//MoreInfo
			MoreInfo ("2001 ﻡﺎﻋ ﺬﻨﻣ ﺔﻌﺘﻤﻟﺍ ﻖﻠﺨﺗ", "ﺎﻨﻘﻳﺪﺻ ﻦﻛ", "ﺎﻨﻌﺑﺎﺗ", "ﺎﻨﻟ ﻲﻧﻭﺮﺘﻜﻟﺇ ﺪﻳﺮﺑ ﻝﺎﺳﺭﺈﺑ ﻡُﻗ", "ﻲﻧﻭﺮﺘﻜﻟﻹﺍ ﺎﻨﻌﻗﻮﻣ ﺓﺭﺎﻳﺰﺑ ﻡُﻗ", "ﺔﻇﻮﻔﺤﻣ ﻕﻮﻘﺤﻟﺍ ﻊﻴﻤﺟ");
			//InGame
			InGame ("ﻯﻮﺘﺴﻤﻟﺍ", "ﻞﻣﺎﻛ", "ﻯﻮﺘﺴﻤﻟﺍ", "ﺔﺠﻴﺘﻨﻟﺍ", " ﻞﻀﻓﻷﺍ", "ﺶﻴﺘﻔﺗ ﺔﻄﻘﻧ ﻰﻟﺇ ﺏﺎﻫﺬﻟﺍ", "ﺶﻴﺘﻔﺘﻟﺍ ﺰﺟﺎﺣ ﺢﺘﻓ ﻢﺗ", "ﺶﻴﺘﻔﺘﻟﺍ ﺰﺟﺎﺣ ﻡﻮﻴﻤﻳﺮﺑ ﺢﺘﻔﺗ ﺶﻴﺘﻔﺘﻟﺍ ﺰﺟﺎﺤﻟ ﻝﻮﺻﻮﻟﺍ ﻢﺗ", "ﺔﻠﺻﺍﻮﻤﻠﻟ ﺔﺣﻮﺘﻔﻤﻟﺍ ﺰﺟﺍﻮﺤﻟﺍ ﻰﻠﻋ ﺮﻘﻧﺍ - ﻡﻮﻴﻤﻳﺮﺑ ﻲﻓ", "pU kcaR ﺐﻌﻟ ﻯﻮﺘﺴﻣ ﺖﻠﺻﻭ ﺪﻘﻟ", "ﺓﺭﺎﻳﺰﺑ ﻡُﻗ ﺐﻌﻠﻟ", ".ﻚﺑ ﺔﺻﺎﺨﻟﺍﺔﻣﺩﺎﻘﻟﺍ ﺔﺒﻌﻠﻟﺍ ﻰﻠﻋ ﻦﻴﺘﻓﺎﺿﺇ ﻦﻴﺘﻟﻭﺎﺤﻣ ﻰﻠﻋ ﻞﺼﺣﺍ .ﺀﺎﻗﺪﺻﻷﺍ ﻊﻣ ﺔﺒﻌﻠﻟﺍ ﺔﻛﺭﺎﺸﻤﺑ ﻡُﻗ");
			//instructions
			Instructions ("ﻦﻴﻤﻴﻠﻟ ﺏﺮﻀﻟﺍ", "ﻲﻠﻋﻸﻟ ﺏﺮﻀﻟﺍ", "ﺭﺎﺴﻴﻠﻟ ﺏﺮﻀﻟﺍ", " ﺏﺮﻀﻟﺍ ﻯﻮﺘﺴﻣ ﻝﺎﻤﻜﺘﺳﻻ ٪08 ﻰﻄﻐﻣ ﻥﻮﻜﺗ ﻥﺃ ﺝﺎﺘﺤﺗ ﺔﻠﺻﺍﻮﻤﻠﻟ  ", "ﻲﻤﻴﻠﻌﺘﻟﺍ ﺱﺭﺪﻟﺍ ﻞﻴﻐﺸﺗ ﺓﺩﺎﻋﺇ", "ﻯﺮﺧﺃ ﺓﺮﻣ ﺮﻬﻈﺗ ﻻ");
			//instructionsPopup
			InstructionsPopup("ﺀﺍﺪﻋﻷﺍ", "ﺕﺍﺭﺪﻘﻟﺍ", "ﺱﺭﺎﺤﻟﺍ", "ﻂﺋﺎﺤﻟﺍ  –ﺭﺎﻔﺣ", "ﻂﺋﺎﺤﻟﺍ  –ﺭﺎﻔﺣ", "ﺰﺟﺎﺤﻟﺍ  –ﻞﻛﺁ", "بسرعة البرق", "ﻕﺮﺒﻟﺍ ﺔﻋﺮﺴﺑ", "ﺔﻳﺎﻗﻮﻟﺍ ﻉﺭﺩ", "ﺀﺍﺪﻋﻷﺍ ﺲﺒﺤﺑ ﻡُﻗ");
			// more games
			MoreGames ("ﻦﻣ ﺾﻌﺑ ﺔﺑﺮﺠﺘﺑ ﻡُﻗ\nﺎﻨﺑ ﺔﺻﺎﺨﻟﺍ ﻯﺮﺧﻷﺍ ﺏﺎﻌﻟﻷﺍ");
			// Rate Us
			RateUsPopup ("ﺎﻨﻤﻴﻴﻘﺘﺑ ﻡُﻗ", "ﻲﺑﺎﺠﻳﺇ ﻢﻴﻴﻘﺗ ﺔﺒﻌﻠﻟﺍ ﻲﻄﻌﺗ ﻥﺃ ﺩﻮﺗ ﻞﻫ");
			// Final screen 
			FinalScreen ("ﺇﺟﻤﺎﻟﻲ ﺍﻟﻤﺮﺍﺣﻞ ﺍﻟﺘﻲ ﺗﻢ ﻟﻌﺒﻬﺎ", "ﺕﺎﻴﻓﻮﻟﺍ ﻲﻟﺎﻤﺟﺇ", "ﺐﻌﺻﻷﺍ ﺔﻠﺣﺮﻤﻟﺍ", "ﺔﺒﻌﻠﻟﺍ ﻝﺎﻤﻜﺘﺳﺍ", "ﺞﺋﺎﺘﻨﻟﺍ ﺔﻛﺭﺎﺸﻣ");
			// hw lives 
			WatchAdForLivesText ("ﻦﻴﺘﻓﺎﺿﺇ ﻦﻴﺘﻟﻭﺎﺤﻣ ﺐﺴﻛﺍ – ﺓﺎﺠﻨﻟﺍ ﻞﺒﺣ ﻥﻼﻋﺇﺓﺪﻫﺎﺸﻤﺑ ﻡُﻗ", "\nﻥﻼﻋﺇ ﺓﺪﻫﺎﺸﻤﺑ ﺔﻣﺩﺎﻘﻟﺍ ﻚﺘﻟﻮﺠﻟ ﻦﻴﺘﻟﻭﺎﺤﻣ ﺐﺴﻛﺍ");
			break;
		case "German":
			HomeScreen ("Gewinne das Netz zurück");
			//mainMenuScreen
			MainMenuScreens ("Bitte geh nicht.\n Wir werden dich vermissen!", "DDKeep the game Free watch one video ad unlock the next set of levels", "Premium - Keine Werbung \n und schalte Checkpoints frei", "Neues Spiel ", "Fahre fort ab Checkpoint");
			//Settings
			Settings ("Tutorial überspringen", "Käufe wiederherstellen", "Ton stummschalten", "DDEnglish", "DDGerman", "DDFrench", "DDItalian", "DDDutch", "Restauriert");
			//MoreInfo
			MoreInfo ("Spaß kreieren seit 2001", "Sei unser Freund", "Folge uns", "Sende uns eine E-Mail", "Besuche unsere Website", "Alle Rechte vorbehalten");
			//InGame
			InGame ("Level ", "Komplett", "Stufe", "Punktzahl", "Bestes", "Zum Checkpoint", "Checkpoint freigeschaltet!", "Checkpoint erreicht!\n Premium schaltet Checkpoints frei!", "Bei Premium - klicke freigeschaltete Checkpoints, um fortzufahren ", "Ich erreichte", "beim Spielen von Rack Up Level:", "DDShare with friends. \nGet 2 extra lives \non your next game.");
			//instructions
			Instructions ("Wische rechts", "Wische hoch", "Wische links", "Du musst 80 % abdecken, um den Level zu vervollständigen wische um fortzufahren", "Tutorial erneut abspielen", "Nicht erneut zeigen");
			//instructionsPopup
			InstructionsPopup("Feinde", "Power-ups", "Rausschmeißer", "Wand – Kletterer", "Innerhalb von Blöcken", "Block – Esser", "Blitzschnell", "Zeitlupe", "Unsichtbarkeitsschild", "Feinde blockieren");
			// more games
			MoreGames ("Probiere einige unserer anderen Spiele");
			// Rate Us
			RateUsPopup ("Bewerte uns", "Möchtest du dem Spiel eine positive Bewertung geben?");
			// Final screen 
			FinalScreen ("Gesamte Etappen gespielt:", "Gesamte Tode:", "Schwerste Etappe:", "Spiel vollständig", "Ergebnisse teilen:");
			// hw lives 
			WatchAdForLivesText ("Lebenslinie – Verdiene 2 Extra-Leben – schaue eine Werbung!", "Verdiene 2 Leben für deine nächste Runde, indem du eine Werbung anschaust");
			break;
		}
	}

	/// <summary>
	/// Stores the title-screen tag line under "TagLine".
	/// </summary>
	private void HomeScreen(string tagLine)
	{
		PlayerPrefs.SetString("TagLine", tagLine);
	}

	/// <summary>
	/// Writes the five main menu strings. The key names are exact contracts with their readers,
	/// including "ContnueGameText" spelled as it stands.
	/// </summary>
	private void MainMenuScreens(string exitText, string watchAdText, string removeAds, string newGame, string continueGame)
	{
		PlayerPrefs.SetString("Exit", exitText);
		PlayerPrefs.SetString ("WatchAdText", watchAdText);
		PlayerPrefs.SetString ("RemoveAdsText", removeAds);
		PlayerPrefs.SetString ("StartNewGameText", newGame);
		PlayerPrefs.SetString ("ContnueGameText", continueGame);
	}

	/// <summary>
	/// Writes the settings screen labels. The five language label arguments are stored under keys
	/// named after the languages themselves, separate from the "SelectedLanguage" key.
	/// </summary>
	private void Settings(string playTutorial, string restorePurchase, string muteAudio, string english, string german, string french, string italian, string dutch, string restorePurchaseMain){
		PlayerPrefs.SetString ("PlayTutorial", playTutorial);
		PlayerPrefs.SetString ("RestorePurchase", restorePurchase);
		PlayerPrefs.SetString ("MuteAudio", muteAudio);
		PlayerPrefs.SetString ("English", english);
		PlayerPrefs.SetString ("German", german);
		PlayerPrefs.SetString ("French", french);
		PlayerPrefs.SetString ("Italian", italian);
		PlayerPrefs.SetString ("Dutch", dutch);
		PlayerPrefs.SetString ("RestorePurchaseMain", restorePurchaseMain);

	}

	/// <summary>
	/// Writes the info screen texts. Only the last one is altered before it is stored.
	/// </summary>
	private void MoreInfo(string mainBody, string friendUs, string followUs, string emailUs, string visitUs, string allRightsReserved)
	{
		PlayerPrefs.SetString ("MoreInfoMain", mainBody);
		PlayerPrefs.SetString ("FriendUs", friendUs);
		PlayerPrefs.SetString ("FollowUs", followUs);
		PlayerPrefs.SetString ("EmailUs", emailUs);
		PlayerPrefs.SetString ("visitUs", visitUs);
		PlayerPrefs.SetString ("RightsReserved", "© 2016 TelnoNor Ltd. " + allRightsReserved);
	}

	/// <summary>
	/// Writes the twelve in-game strings. Note "Complete" here is a single key, distinct from the
	/// lettered CompleteA, CompleteB and so on written by EndScreenMessages.
	/// </summary>
	private void InGame(string level, string complete, string stage, string score, string best, string goToCheckpoint, string checkpointReached, string buyToUnlock, string checkPointHowTo, string shareInGame, string inGameShareEnd, string share4Lives)
	{
		PlayerPrefs.SetString ("LevelText", level);
		PlayerPrefs.SetString ("Complete", complete);
		PlayerPrefs.SetString ("Stage", stage);
		PlayerPrefs.SetString ("Score", score);
		PlayerPrefs.SetString ("Best", best);
		PlayerPrefs.SetString ("GoToCheckpointText", goToCheckpoint);
		PlayerPrefs.SetString ("CheckpointText", checkpointReached);
		PlayerPrefs.SetString ("BuyToUnlockCheckpoints", buyToUnlock);
		PlayerPrefs.SetString ("CheckPointHowTo", checkPointHowTo);
		PlayerPrefs.SetString ("InGameShare", shareInGame + " ");
		// Builds the share ending as translated text, a space, a newline, then the link. For
		// English this yields "to play visit: \n" followed by _linkOutUrl, which is why
		// DetermineLinkOut must already have run.
		PlayerPrefs.SetString ("InGameShareEnd", inGameShareEnd + " \n" + _linkOutUrl);
		PlayerPrefs.SetString ("Share4Lives", share4Lives);
	}

	/// <summary>
	/// Writes the five end-of-game summary labels. The hardest-stage label is stored under the key
	/// "HardestStageDeath".
	/// </summary>
	private void FinalScreen(string totalStagesPlayedText, string totalDeathsText, string hardestStageText, string gameCompleteText, string shareResultsText)
	{
		PlayerPrefs.SetString ("TotalStagePlayedText", totalStagesPlayedText);
		PlayerPrefs.SetString ("TotalDeathsText", totalDeathsText);
		PlayerPrefs.SetString ("HardestStageDeath", hardestStageText);
		PlayerPrefs.SetString ("GameCompleteText", gameCompleteText);
		PlayerPrefs.SetString ("ShareResultText", shareResultsText);
	}

	/// <summary>
	/// Writes the four tutorial steps and the two tutorial buttons, each under its own key.
	/// </summary>
	private void Instructions(string firstInstruct, string secondInstruct, string thirdInstruct, string fourthInstruct, string replayTutorial, string dontShowAgain)
	{
		PlayerPrefs.SetString ("FirstInstruction", firstInstruct);
		PlayerPrefs.SetString ("SecondInstruction", secondInstruct);
		PlayerPrefs.SetString ("ThirdInstruction", thirdInstruct);
		PlayerPrefs.SetString ("FourthInstruction", fourthInstruct);
		PlayerPrefs.SetString ("ReplayInstructions", replayTutorial);
		PlayerPrefs.SetString ("DontShowInstructionsAgain", dontShowAgain);
	}

	/// <summary>
	/// The enemy parameters are named by colour, and their position decides the key. In the English
	/// call the third argument "Bouncer" goes to "RedEnemy" and the sixth, "Block-Eater", goes to
	/// "GreenEnemy".
	/// </summary>
	private void InstructionsPopup(string enemies, string powerups, string redEnemy, string blueEnemy, string yellowEnemy, string greenEnemy,
		string lightningFast, string slowMotion, string invinc, string lockEnemies)
	{
		PlayerPrefs.SetString ("EnemyTitleInstruct", enemies);
		PlayerPrefs.SetString ("PowerupsTitleInstruct", powerups);
		PlayerPrefs.SetString ("RedEnemy", redEnemy);
		PlayerPrefs.SetString ("BlueEnemy", blueEnemy);
		PlayerPrefs.SetString ("YellowEnemy", yellowEnemy);
		PlayerPrefs.SetString ("GreenEnemy", greenEnemy);
		PlayerPrefs.SetString ("LightningFast", lightningFast);
		PlayerPrefs.SetString ("SlowMotion", slowMotion);
		PlayerPrefs.SetString ("Invinc", invinc);
		PlayerPrefs.SetString ("LockEnemies", lockEnemies);
	}

	/// <summary>
	/// Stores the heading for the other-games screen.
	/// </summary>
	private void MoreGames(string moreGamesText)
	{
		PlayerPrefs.SetString ("MoreGames", moreGamesText);
	}

	/// <summary>
	/// Stores the title and body of the rating prompt.
	/// </summary>
	private void RateUsPopup(string rateUsTitle, string rateUsBody)
	{
		PlayerPrefs.SetString ("RateUsTitle", rateUsTitle);
		PlayerPrefs.SetString ("RateUsMain", rateUsBody);
	}

	/// <summary>
	/// Stores each message under a lettered key, so readers can pick one by index. Both arrays are
	/// passed in the same form for every language, before the switch runs.
	/// </summary>
	private void EndScreenMessages(string[] complete, string[] failed)
	{
		for (int i = 0; i < complete.Length; i++) {
			// (char)('A' + i) turns the index into a letter: i = 0 gives "CompleteA", and i = 8,
			// the last of the nine messages, gives "CompleteI". Past 26 entries the suffix would
			// stop being a capital letter.
			PlayerPrefs.SetString ("Complete" + (char)('A' + i), complete [i]);
		}
		// The twelve failure messages run from "FailedA" to "FailedL". The count of each set is
		// decided only by the array lengths passed in.
		for (int i = 0; i < failed.Length; i++) {
			PlayerPrefs.SetString ("Failed" + (char)('A' + i), failed [i]);
		}
	}

	/// <summary>
	/// Stores the two offer texts for the extra-lives reward under "NextWatch4Lives" and
	/// "DeathWatch4Lives".
	/// </summary>
	private void WatchAdForLivesText(string next, string death)
	{
		PlayerPrefs.SetString ("NextWatch4Lives", next);
		PlayerPrefs.SetString ("DeathWatch4Lives", death);
	}

	/// <summary>
	/// Runs every frame and in SelectLanguage. The first block shows the selection chosen on an
	/// earlier pass, and the loop below then picks the selection for the next pass. A label that
	/// becomes selected is therefore scaled and outlined one call later.
	/// </summary>
	void ControlSize()
	{
		// Null until some label has come within range, so nothing is enlarged or outlined at
		// first.
		if (selectedLevel != null) {
			// The picked label is shown at 1.61 times size on all axes. Every other label is reset
			// to 1 in the loop below.
			selectedLevel.transform.localScale = new Vector3 (1.61f, 1.61f, 1.61f);
			// Exactly the outlines on objects named like the picked object are enabled and all
			// others are disabled, so two labels sharing a name would both be outlined.
			foreach (Outline outline in languageOutline) {
				if (outline.gameObject.name == selectedLevel.gameObject.name) {
					outline.enabled = true;
				} else {
					outline.enabled = false;
				}
			}
			// Moving it to the last sibling slot makes the UI draw it after, and so over, the
			// labels beside it.
			selectedLevel.transform.SetAsLastSibling ();
		}

		// Each label gets its colour and size reset here, whether or not the picker is moving.
		foreach (Text text in languages) {
			// The colour depends only on the stored language, not on which label is centred, so
			// the active language stays highlighted while others pass the centre.
			ChangeTextColour (text);
			// The picked label is skipped so the enlargement set above is not undone within the
			// same pass.
			if (text.gameObject != selectedLevel) {
				text.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

			// Only the horizontal gap to this component's object counts. Example: with this object
			// at x = 400, a label at x = 500 (gap 100) is picked and one at x = 530 (gap 130) is
			// not. If several fall inside, the last one in list order wins.
			if (Math.Abs(text.transform.position.x - transform.position.x) < 120) {
				selectedLevel = text.gameObject;
			}
		}
	}

	/// <summary>
	/// Highlights the label whose GameObject name equals "SelectedLanguage" with RGB 248,175,42 and
	/// paints all others 51,101,171.
	/// </summary>
	void ChangeTextColour(Text language)
	{
		// The comparison is exact and case-sensitive, so a label's object name must match the
		// stored language string to be highlighted.
		if (language.gameObject.name == PlayerPrefs.GetString ("SelectedLanguage")) {
			language.color = new Color32 (248, 175, 42, 255);
		} else {
			language.color = new Color32 (51, 101, 171, 255);
		}
	}

	/// <summary>
	/// Meant for a UI click. It reads EventSystem.current.currentSelectedGameObject, so the clicked
	/// label must be the selected object when this runs.
	/// </summary>
	public void SelectLanguage(){

		// The object's name becomes the language value, so it must equal one of the case labels in
		// AllTranslations for the strings to change.
		PlayerPrefs.SetString ("SelectedLanguage", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.name);
		// Passes the new language to GoogleAnalytics.Client.SendEventHit with "Languages" as the
		// first argument. It reads back the value just written, so it always sends the new choice.
		GoogleAnalytics.Client.SendEventHit ("Languages", PlayerPrefs.GetString("SelectedLanguage"), string.Empty, -1, false);
		// Setting "Chosen" to 1 stops Awake from replacing this choice with the system language on
		// later launches.
		PlayerPrefs.SetInt ("Chosen", 1);
		// Colours the clicked label with RGB 0,255,23 right away, through its Text component.
		UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Text>().color = new Color32(0, 255, 23, 255);

		// The flags are raised in the same call that rewrites the strings below, so any later
		// frame that reads PlayerPrefs sees the new language.
		foreach (TextManager text in settingsText) {
			text.changeText = true;
		}
		// Refreshes the label colours against the new "SelectedLanguage" value right away, without
		// waiting for the next Update.
		ControlSize ();
		// Overwrites every text key with the chosen language, which is what the managers flagged
		// above pick up.
		AllTranslations ();

		// Called last, once "SelectedLanguage" already holds the new value.
		_fontManager.SetLanaugeFont();
	}
}
