/*
 * Builds the dependency container that the application runs on and exposes its view models and
 * services as properties that XAML can bind to. The constructor points the common service locator
 * at SimpleIoc.Default. It then registers the question importer chosen by design mode, then the
 * other services, then the view models. Most properties resolve shared instances from that
 * container, while Help, Import and Export build a new view model on every read.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Quizgenerator.Design;
using Quizgenerator.Interfaces;
using Quizgenerator.Services;
using CommonServiceLocator;

namespace Quizgenerator.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.mvvmlight.net
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Backing store for Instance; null until the first locator is constructed, then replaced
        /// by each later one.
        /// </summary>
        private static ViewModelLocator _instance;

        //Create an instance of servicelocator
        private static ServiceLocatorProvider _locatorProvider;

        /// <summary>
        /// Gets the Instance. Must be static property because every time the design view opens it destroys and recreates ViewModelLocator
        /// </summary>
        public static ViewModelLocator Instance
        {
            get => _instance;

            private set => _instance = value;
        }

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {

            Instance = this;
            //register service provider instance


            ServiceLocator.SetLocatorProvider(new ServiceLocatorProvider(() => SimpleIoc.Default));


            // CommonServiceLocator's ServiceLocator.Current now resolves from SimpleIoc.Default,
            // the same container used below. The IsRegistered guard keeps whichever importer was
            // registered first, so a locator recreated by the designer does not register it a
            // second time.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                // Create design time view services and models
                if (!SimpleIoc.Default.IsRegistered<IQuestionImporter>())
                    SimpleIoc.Default.Register<IQuestionImporter, DesignQuestionImporter>();
            }
            else
            {
                // Create run time view services and models
                if (!SimpleIoc.Default.IsRegistered<IQuestionImporter>())
                    SimpleIoc.Default.Register<IQuestionImporter, XmlQuestionImporter>();
            }

            //Register services
            if(!SimpleIoc.Default.IsRegistered<IMessageBoxService>())
                SimpleIoc.Default.Register<IMessageBoxService, MessageBoxService>();
            if (!SimpleIoc.Default.IsRegistered<IQuestionFactory>())
                SimpleIoc.Default.Register<IQuestionFactory, QuestionFactory>();
            if (!SimpleIoc.Default.IsRegistered<IOServices>())
                SimpleIoc.Default.Register<IOServices, IoServicesImpl>();
            if (!SimpleIoc.Default.IsRegistered<IQuestionExporter>())
                SimpleIoc.Default.Register<IQuestionExporter, XmlQuestionExporter>();
            if (!SimpleIoc.Default.IsRegistered<IImageStorageService>())
                SimpleIoc.Default.Register<IImageStorageService, ImageStorageService>();

            //Register ViewModels
            SimpleIoc.Default.Register<MainViewModel>(true);
            // As with MainViewModel above, passing true makes SimpleIoc create each view model
            // immediately, so the services registered above must already exist for its constructor
            // dependencies to resolve.
            SimpleIoc.Default.Register<RibbonsViewModel>(true);
            SimpleIoc.Default.Register<HelpViewModel>(true);


            // Export and Import are registered here, but the Export and Import properties below
            // construct their own instances rather than reading these.
            SimpleIoc.Default.Register<ExportViewModel>(true);
            SimpleIoc.Default.Register<ImportViewModel>(true);
            SimpleIoc.Default.Register<QuestionBrowserViewModel>(true);
            SimpleIoc.Default.Register<EditorHostViewModel>(true);
            //Registration editor viewmodels
            SimpleIoc.Default.Register<ClozeEditorViewModel>(true);
            SimpleIoc.Default.Register<EssayEditorViewModel>(true);
            SimpleIoc.Default.Register<MatchEditorViewModel>(true);
            SimpleIoc.Default.Register<MultichoiceEditorViewModel>(true);
            SimpleIoc.Default.Register<NumericalEditorViewModel>(true);
            SimpleIoc.Default.Register<ShortanswerEditorViewModel>(true);
            SimpleIoc.Default.Register<TrueFalseEditorViewModel>(true);
            
        }

        /// <summary>
        /// Returns the container's single MainViewModel, the same object on every read.
        /// </summary>
        public MainViewModel Main
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MainViewModel>();
            }
        }

        /// <summary>
        /// Unlike most properties, builds a new HelpViewModel on each read without the container,
        /// so two bindings get separate objects.
        /// </summary>
        public HelpViewModel Help
        {
            get { return new HelpViewModel();  }
        }

        public RibbonsViewModel Ribbons
        {
            get
            {
                return SimpleIoc.Default.GetInstance<RibbonsViewModel>();
            }
        }

        /// <summary>
        /// Each editor property returns the container's shared instance of that editor view model,
        /// so every view bound to it sees the same state.
        /// </summary>
        public ClozeEditorViewModel ClozeEditor
        {
            get { return SimpleIoc.Default.GetInstance<ClozeEditorViewModel>(); }
        }

        public EssayEditorViewModel EssayEditor
        {
            get { return SimpleIoc.Default.GetInstance<EssayEditorViewModel>(); }
        }

        public MatchEditorViewModel MatchEditor
        {
            get { return SimpleIoc.Default.GetInstance<MatchEditorViewModel>(); }
        }

        public MultichoiceEditorViewModel MultichoiceEditor
        {
            get { return SimpleIoc.Default.GetInstance<MultichoiceEditorViewModel>(); }
        }

        public NumericalEditorViewModel NumericalEditor
        {
            get { return SimpleIoc.Default.GetInstance<NumericalEditorViewModel>(); }
        }

        public ShortanswerEditorViewModel ShortanswerEditor
        {
            get { return SimpleIoc.Default.GetInstance<ShortanswerEditorViewModel>(); }
        }

        public TrueFalseEditorViewModel TrueFalseEditor
        {
            get { return SimpleIoc.Default.GetInstance<TrueFalseEditorViewModel>(); }
        }

        /// <summary>
        /// Builds a fresh ImportViewModel on each read, passing the container's importer (design or
        /// XML, per the constructor) and IO service.
        /// </summary>
        public ImportViewModel Import
        {
            get { return new ImportViewModel(SimpleIoc.Default.GetInstance<IQuestionImporter>(),SimpleIoc.Default.GetInstance<IOServices>()); }
        }

        public ExportViewModel Export
        {
            // Same pattern as Import, with the exporter in place of the importer.
            get { return new ExportViewModel(SimpleIoc.Default.GetInstance<IQuestionExporter>(),SimpleIoc.Default.GetInstance<IOServices>());}
        }

        public QuestionBrowserViewModel QuestionBrowser
        {
            get { return SimpleIoc.Default.GetInstance<QuestionBrowserViewModel>(); }
        }

        public EditorHostViewModel EditorHost
        {
            get{ return SimpleIoc.Default.GetInstance<EditorHostViewModel>(); }
        }

        /// <summary>
        /// Exposes the shared image storage service itself, so bindings can reach a service as well
        /// as view models.
        /// </summary>
        public IImageStorageService ImageStorageService
        {
            get { return SimpleIoc.Default.GetInstance<IImageStorageService>(); }
        }

        public IOServices IoServices
        {
            get { return SimpleIoc.Default.GetInstance<IOServices>(); }
        }


        /// <summary>
        /// Holds no logic; nothing is unregistered or disposed here.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
