/*
 * Converts a C# source file of register classes into an XML description, and converts such XML
 * back into C# text. ParseCS parses the source with Roslyn and builds a compilation only to obtain
 * SemModel. It then walks the first namespace through AddToXML, which recurses into classes,
 * fields, constructors and their statements and calls AddArgumentsToXML and AddCommentsToXML;
 * SaveToXML writes the resulting XMLFile. ParseXML reads such XML and rebuilds an immutable syntax
 * tree through AddToCS, TraversalChilds and GetArgumentList, keeping the printed text in CSText
 * for SaveToCS. Both directions share one element vocabulary, and each save call writes nothing
 * until its matching parse call has filled the field.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using static Microsoft.CodeAnalysis.CSharp.SyntaxFactory;
using CS = Microsoft.CodeAnalysis.CSharp;


namespace PritaRex.PostprocessorsParser
{
    /// <summary>
    /// Класс чтения XML-файлов, хранящих постпроцессоры станков
    /// </summary>
    public class PostprocessorsParser
    {
        /// <summary>
        /// Центральный узел XML-файла 
        /// </summary>
        XElement XMLFile { get; set; }

        // Текст CS-файла
        string CSText { get; set; }

        /// <summary>
        /// Семантическая модель дерева синтаксического разбора
        /// </summary>
        SemanticModel SemModel { get; set; }

        /// <summary>
        /// Функция считывания и разбора CS-файла, сформированного по результатам синтаксического анализа файла регистров Pritarex.Simulator.NC.*.cs
        /// </summary>
        /// <param name="csFileName">Полный путь к разбираемуму CS-файлу</param>
        /// <returns>
        /// true - файл корректно прочитан и разобран
        /// false - ошибка в чтении файла или произошёл сбой при разборе текста
        /// </returns>
        public bool ParseCS(string csFileName)
        {
            // Only IOException is handled here; any other exception thrown while reading or
            // walking the tree leaves this method.
            try
            {
                string csFileText = File.ReadAllText(csFileName);//Считать файл
                // Parsing only builds the syntax tree and does not fail on code with errors; the
                // shape checks come later, through the casts made while walking the tree.
                SyntaxTree tree = CSharpSyntaxTree.ParseText(csFileText);        //Инициализация дерева синтаксического разбора

                // Each call replaces the previous result with a new Root, so a parser instance
                // holds the XML of the last parsed file only. The FileName attribute records the
                // source path.
                XMLFile = new XElement("Root");                    //Инициализация файла поста
                XMLFile.SetAttributeValue("FileName", csFileName);

                // The compilation references only the assembly that defines string. It is used to
                // obtain SemModel, which AddArgumentsToXML needs for argument types, so it must be
                // set up before the tree walk below.
                CSharpCompilation compilation = CSharpCompilation.Create("Registers")//Создание компилируемого объекта
                    .AddReferences(MetadataReference.CreateFromFile(typeof(string).Assembly.Location))
                    .AddSyntaxTrees(tree);
                // The model is bound to this tree, so it can only resolve nodes taken from it,
                // which is the case for every argument passed to AddArgumentsToXML during this
                // parse.
                SemModel = compilation.GetSemanticModel(tree);

                CompilationUnitSyntax root = tree.GetCompilationUnitRoot();//Корневой узел дерева синтаксического анализа
                //using - ссылки на файлы
                foreach (UsingDirectiveSyntax u in root.Usings)
                {
                    // Each using name is also echoed to the console as a progress trace.
                    Console.WriteLine($"\t{u.Name}");
                    // The element text is the namespace name as written; AddToCS turns it back
                    // into a using directive with ParseName.
                    XMLFile.Add(new XElement("Using", u.Name));//Запись их вXML-файл
                }
                //Пространство имен с классами описания регистров
                NamespaceDeclarationSyntax ns = (NamespaceDeclarationSyntax)root.Members[0];
                // Only the first top-level member is read, and it is cast to a block namespace
                // declaration; other top-level members of the file are not visited.
                XElement NS = new XElement("Namespace");
                NS.SetAttributeValue("Name", ns.Name);
                // The namespace element is attached to the root before its classes are added. It
                // is the same object, so the classes added later still appear in the output.
                XMLFile.Add(NS);

                // Members that are not classes, such as enums or delegates, reach the default
                // branch of AddToXML and are not stored as elements.
                foreach (MemberDeclarationSyntax m in ns.Members)//Анализ определений классов
                {
                    AddToXML(NS, m);
                }
                return true;
            }
            catch (IOException e)
            {
                if (e.Source != null)
                {
                    Console.WriteLine("IOException source: {0}", e.Source);
                }
                // Resetting XMLFile to null makes a later SaveToXML write nothing, so a failed
                // parse cannot save the XML of an earlier file.
                XMLFile = null;
                return false;
            }
        }

        /// <summary>
        /// Внутренняя функция преобразования фрагментов дерева синтаксического разбора CS-файла в XML-представление.
        /// </summary>
        /// <param name="parentXElement">Родительский XML-узел, к которому надо добавить новые дочерние узлы</param>
        /// <param name="CurMember">Текущий фрагмент дерева синтаксического разбора, для которого надо обратить внимание</param>
        void AddToXML(XElement parentXElement, CSharpSyntaxNode CurMember)
        {
            // Dispatch on the node kind drives the whole recursion. Classes call back into this
            // method for their members, and constructors call it for the expressions of their
            // statements.
            switch (CurMember.Kind())
            {
                //Если это описание класса регистра
                case SyntaxKind.ClassDeclaration:
                    {
                        ClassDeclarationSyntax Class = ((ClassDeclarationSyntax)CurMember);
                        XElement class_decl = new XElement("Class");
                        // The identifier token is stored through its text, so the Name attribute
                        // holds the class name exactly as written.
                        class_decl.SetAttributeValue("Name", Class.Identifier);
                        // The class element is attached first and filled afterwards. Child order
                        // inside it is Modifiers, Inheritance, Description, Body, and AddToCS
                        // later replays the children in that document order.
                        parentXElement.Add(class_decl);

                        //Модификаторы
                        if (Class.Modifiers.Count > 0)
                        {
                            XElement Modifiers = new XElement("Modifiers");
                            foreach (SyntaxToken mod in Class.Modifiers)
                            {
                                // The element value is the numeric SyntaxKind of the token, for
                                // example the kind of the public keyword. AddToCS reads back only
                                // this number; the Name attribute carries the keyword text for
                                // readers of the XML.
                                XElement Modifier = new XElement("Modifier", (int)mod.Kind());
                                Modifier.SetAttributeValue("Name", mod.Text);
                                Modifiers.Add(Modifier);
                            }
                            class_decl.Add(Modifiers);
                        }
                        //Наследование
                        if (Class.BaseList != null && Class.BaseList.Types.Count > 0)
                        {
                            // Only base types written as a plain identifier are recorded; generic
                            // or qualified base types are skipped. The Inheritance element is
                            // still added when every entry was skipped, and AddToCS then adds no
                            // base type.
                            XElement BaseTypes = new XElement("Inheritance");
                            foreach (var bt in Class.BaseList.Types)
                            {
                                if (bt.Type is IdentifierNameSyntax Id)
                                {
                                    BaseTypes.Add(new XElement("Type", Id.Identifier.ValueText));
                                }
                            }
                            class_decl.Add(BaseTypes);

                        }

                        // The class documentation comment is stored after modifiers and
                        // inheritance, before the body.
                        AddCommentsToXML(class_decl, Class);                //Комментарии

                        // An empty class gets no Body element, so AddToCS rebuilds it without
                        // members.
                        if (Class.Members.Count > 0)
                        {
                            XElement Body = new XElement("Body");
                            foreach (MemberDeclarationSyntax md in Class.Members)
                            {
                                // Each member is dispatched by its own kind. The Body element is
                                // only a grouping node, and AddToCS passes its children straight
                                // to the class.
                                AddToXML(Body, md);
                            }
                            class_decl.Add(Body);
                        }


                        break;
                    }
                //Если описание члена класса
                case SyntaxKind.FieldDeclaration:
                    {
                        FieldDeclarationSyntax Field = (FieldDeclarationSyntax)CurMember;
                        XElement field_decl = new XElement("Field");
                        // Only the first declarator is read. For a declaration like int a, b; the
                        // element is named a, and b is not stored.
                        field_decl.SetAttributeValue("Name", Field.Declaration.Variables[0].Identifier);
                        // The Type attribute keeps the type as written, predefined or generic
                        // types included, because AddToCS needs it when it reads the Field
                        // element back.
                        field_decl.SetAttributeValue("Type", Field.Declaration.Type.ToString());
                        //Модификаторы
                        if (Field.Modifiers.Count > 0)
                        {
                            XElement Modifiers = new XElement("Modifiers");
                            foreach (SyntaxToken mod in Field.Modifiers)
                            {
                                XElement Modifier = new XElement("Modifier", (int)mod.Kind());
                                Modifier.SetAttributeValue("Name", mod.Text);
                                Modifiers.Add(Modifier);
                            }
                            field_decl.Add(Modifiers);
                        }
                        // The field's documentation comment is stored after the modifiers and
                        // before the constructor arguments.
                        AddCommentsToXML(field_decl, Field);            //Комментарии
                        //Параметры конструктора объекта
                        if (Field.Declaration.Variables[0].Initializer != null)
                        {
                            // Only an initializer of the form new T(...) is recorded, through its
                            // argument list. Any other initializer, such as a literal, leaves no
                            // trace in the XML.
                            if (Field.Declaration.Variables[0].Initializer.Value is ObjectCreationExpressionSyntax objectcreateexpression)
                            {
                                AddArgumentsToXML(field_decl, objectcreateexpression.ArgumentList.Arguments);
                            }
                        }

                        // The field element is attached only after all its children are built,
                        // unlike the class element above. Both orders give the same XML.
                        parentXElement.Add(field_decl);
                        break;
                    }


                //Если описание конструктора класса
                case SyntaxKind.ConstructorDeclaration:
                    {
                        ConstructorDeclarationSyntax constructor = (ConstructorDeclarationSyntax)CurMember;
                        XElement constructor_decl = new XElement("Constructor");

                        // The constructor name is stored as text. AddToCS passes it back to the
                        // factory that builds the constructor.
                        constructor_decl.SetAttributeValue("Name", constructor.Identifier.ValueText);

                        //Модификаторы
                        if (constructor.Modifiers.Count > 0)
                        {
                            XElement Modifiers = new XElement("Modifiers");
                            foreach (SyntaxToken mod in constructor.Modifiers)
                            {
                                XElement Modifier = new XElement("Modifier", (int)mod.Kind());
                                Modifier.SetAttributeValue("Name", mod.Text);
                                Modifiers.Add(Modifier);
                            }
                            constructor_decl.Add(Modifiers);
                        }
                        //Наследование
                        if (constructor.Initializer != null)
                        {
                            // The this or base arguments go into the constructor's own Arguments
                            // element, and Key records which keyword was used. AddToCS builds the
                            // initializer only when Key is present, using these same arguments.
                            AddArgumentsToXML(constructor_decl, constructor.Initializer.ArgumentList.Arguments);
                            if (constructor.Initializer.ThisOrBaseKeyword.ValueText != "")
                            {
                                constructor_decl.Add(new XElement("Key", constructor.Initializer.ThisOrBaseKeyword.ValueText));
                            }
                        }

                        if (constructor.Body != null)
                        {
                            XElement Body = new XElement("Body");
                            // Every statement in the body is treated as an expression statement,
                            // and only its expression is dispatched. Assignments and calls become
                            // elements; other kinds reach the default branch.
                            foreach (ExpressionStatementSyntax expr in constructor.Body.Statements)
                            {
                                AddToXML(Body, expr.Expression);
                            }
                            // A body whose statements produced no elements is omitted entirely.
                            if (Body.HasElements)
                            {
                                constructor_decl.Add(Body);
                            }
                        }

                        parentXElement.Add(constructor_decl);
                        break;
                    }
                //Присвоение
                case SyntaxKind.SimpleAssignmentExpression:
                    {
                        AssignmentExpressionSyntax AssignExpr = (AssignmentExpressionSyntax)CurMember;
                        XElement assign = new XElement("Assignment");

                        // The left side must be a simple identifier, and only its name is stored
                        // in Left.
                        XElement assign_decl = new XElement("Left", ((IdentifierNameSyntax)AssignExpr.Left).Identifier.ValueText);
                        XElement assign_val = new XElement("Right");

                        // Right is always written, but it only gets Keyword, Type and Arguments
                        // when the value is a new T(...) expression. AddToCS later reads the Type
                        // attribute of Right.
                        if (AssignExpr.Right is ObjectCreationExpressionSyntax ObjectCreateExpr)
                        {
                            if (ObjectCreateExpr.NewKeyword.ValueText != "")
                            {
                                assign_val.SetAttributeValue("Keyword", ObjectCreateExpr.NewKeyword.ValueText);
                            }
                            if (ObjectCreateExpr.Type != null)
                            {
                                // The created type must be a simple identifier, and only its name
                                // is kept.
                                assign_val.SetAttributeValue("Type", ((IdentifierNameSyntax)ObjectCreateExpr.Type).Identifier.ValueText);
                            }
                            AddArgumentsToXML(assign_val, ObjectCreateExpr.ArgumentList.Arguments);
                        }

                        assign.Add(assign_decl);
                        assign.Add(assign_val);

                        parentXElement.Add(assign);
                        break;
                    }
                //Если в конструкторе стоит вызов функции
                case SyntaxKind.InvocationExpression:
                    {
                        InvocationExpressionSyntax invoke = (InvocationExpressionSyntax)CurMember;
                        XElement invocation = new XElement("Invocation");
                        // The callee must be a plain identifier, so only a simple method name is
                        // stored. Its arguments follow as in the other cases.
                        invocation.SetAttributeValue("Name", ((IdentifierNameSyntax)invoke.Expression).Identifier.ValueText);
                        AddArgumentsToXML(invocation, invoke.ArgumentList.Arguments);

                        parentXElement.Add(invocation);
                        break;
                    }
                //Всё остальное
                default:
                    // Unsupported nodes are not added under parentXElement. Instead, the string
                    // Message and the node's type name and source text are appended as plain text
                    // content of the root element. ParseXML iterates elements only, so it never
                    // sees this text.
                    XMLFile.Add("Message", CurMember.GetType().ToString() + "\r\n" + CurMember.GetText().ToString());
                    break;
            }
        }

        /// <summary>
        /// Внутренняя функция преобразования некоторой последовательности объектов дерева (как правило, параметров функций) в XML-представление.
        /// </summary>
        /// <param name="parentXElement">Родительский XML-узел, к которому надо добавить новые дочерние узлы</param>
        /// <param name="Arguments">Список параметров функции</param>
        void AddArgumentsToXML(XElement parentXElement, SeparatedSyntaxList<ArgumentSyntax> Arguments)
        {
            // With no arguments no Arguments element is written, and GetArgumentList then returns
            // an empty list.
            if (Arguments.Count > 0)
            {
                XElement args = new XElement("Arguments");

                foreach (ArgumentSyntax a in Arguments)
                {
                    XElement arg = null;
                    // this, literals and identifiers are all stored as their bare token text in a
                    // Variable element.
                    if (a.Expression is ThisExpressionSyntax ThisEx)
                    {
                        arg = new XElement("Variable", ThisEx.Token.ValueText);
                    }
                    else if (a.Expression is LiteralExpressionSyntax LiteralEx)
                    {
                        // ValueText gives the literal's value without quotes: "X1" is stored as
                        // X1, and 5 as 5. GetArgumentList adds the quotes back when Type says
                        // string.
                        arg = new XElement("Variable", LiteralEx.Token.ValueText);
                    }
                    else if (a.Expression is IdentifierNameSyntax IdNameEx)
                    {
                        arg = new XElement("Variable", IdNameEx.Identifier.ValueText);
                    }
                    else if (a.Expression is ObjectCreationExpressionSyntax ObjectCreateEx)
                    {
                        // A nested new T(...) keeps its keyword and type as attributes and its own
                        // arguments in a nested Arguments element, built by recursion.
                        arg = new XElement("Variable");
                        arg.SetAttributeValue("Keyword", ObjectCreateEx.NewKeyword.ValueText);
                        arg.SetAttributeValue("Type", ((IdentifierNameSyntax)ObjectCreateEx.Type).Identifier.ValueText);
                        AddArgumentsToXML(arg, ObjectCreateEx.ArgumentList.Arguments);
                    }
                    else
                    {
                        // Any other expression, such as a member access or an arithmetic
                        // expression, is stored as its trimmed source text.
                        arg = new XElement("Variable", a.GetText().ToString().Trim());
                    }
                    // At this point only object creations carry attributes, so every other
                    // argument gets a Type from the semantic model.
                    if (!arg.HasAttributes)
                    {
                        // The compilation references only the core library, so literals resolve to
                        // keyword names such as string. Names that are not declared in this file
                        // may give an error type, whose text is stored as is. A null literal or a
                        // lambda has no type, and then no Type is written.
                        arg.SetAttributeValue("Type", SemModel.GetTypeInfo(a.Expression).Type?.ToString());
                    }
                    // The RefKind keyword is absent for plain arguments. The attribute appears
                    // only for arguments marked ref, out or in.
                    if (a.RefKindKeyword.Value != null)
                    {
                        arg.SetAttributeValue("RefKind", a.RefKindKeyword.ValueText);
                    }
                    args.Add(arg);
                }
                // All arguments are grouped under one Arguments child of the given parent.
                parentXElement.Add(args);
            }
        }

        /// <summary>
        /// Внутренняя функция преобразования комментариев в XML-представление.
        /// </summary>
        /// <param name="parentXElement">Родительский XML-узел, к которому надо добавить новые дочерние узлы</param>
        /// <param name="CurMember">Описание класса регистра</param>
        void AddCommentsToXML(XElement parentXElement, MemberDeclarationSyntax CurMember)
        {
            //Ищем лидирующие комментарии
            SyntaxTrivia trivia = CurMember.GetLeadingTrivia().FirstOrDefault(t => t.Kind() == SyntaxKind.SingleLineDocumentationCommentTrivia);
            // FirstOrDefault returns a default trivia when no documentation comment precedes the
            // member, and its structure is then null, so nothing is added.
            if (trivia.GetStructure() != null)
            {
                if (trivia.GetStructure() is DocumentationCommentTriviaSyntax doc)
                {
                    XElement description = new XElement("Description");
                    // Only XML elements inside the comment are kept, such as summary or param.
                    // Bare text outside any tag is skipped.
                    foreach (XmlNodeSyntax tag in doc.Content)
                    {
                        if (tag is XmlElementSyntax el)
                        {
                            // The tag name becomes the XML element name, so a summary tag gives a
                            // summary element.
                            string NodeName = el.StartTag.Name.GetText().ToString();
                            string NodeValue = "";

                            if (el.Content.Count > 0)
                            {
                                // Only the first content node of the tag is kept as the value. An
                                // empty tag gives an empty string.
                                NodeValue = el.Content[0].ToString();
                            }
                            XElement val = new XElement(NodeName, NodeValue);
                            foreach (var a in el.StartTag.Attributes)
                            {
                                string attrname = a.Name.LocalName.Value.ToString();
                                string attrvalue = a.ToString();
                                // The attribute text is cut down to its value by skipping the
                                // name, the equals sign and the opening quote, then dropping the
                                // closing quote. For name="x", with length 8 and name length 4,
                                // the substring starts at 6 and is 8-4-3 = 1 character long,
                                // giving x.
                                attrvalue = attrvalue.Substring(attrname.Length + 2, attrvalue.Length - attrname.Length - 3);
                                val.SetAttributeValue(attrname, attrvalue);
                            }
                            description.Add(val);
                        }
                    }
                    // A comment that holds no tags adds no Description element.
                    if (description.HasElements)
                    {
                        parentXElement.Add(description);
                    }
                }
            }
        }

        /// <summary>
        /// Функция сохранения дерева объектов в XML-файл
        /// </summary>
        /// <param name="xmlFileName">Полный адрес сохраняемого XML-файла </param>
        public void SaveToXML(string xmlFileName)
        {
            // Nothing is written before a successful ParseCS or when the target name is an empty
            // string.
            if ((XMLFile != null) && (xmlFileName != ""))
            {
                XMLFile.Save(xmlFileName);
            }
        }

        /// <summary>
        /// Функция считывания и разбора XML-файла, сформированного c информацией по конфигурации постпроцессора
        /// </summary>
        /// <param name="xmlFileName">Полный адрес разбираемого XML-файла</param>
        /// <returns>
        /// true - файл корректно прочитан и разобран
        /// false - ошибка в чтении файла или произошёл сбой при разборе текста
        /// </returns>
        public bool ParseXML(string xmlFileName)
        {
            // As in ParseCS, only IOException is handled; a parse error in the XML text leaves
            // this method as an exception.
            try
            {
                string xmlFileText = File.ReadAllText(xmlFileName);//Считать файл

                XDocument doc = XDocument.Parse(xmlFileText);               //Инициализация XML-документа

                // The compilation unit starts empty. Because syntax nodes are immutable, every
                // addition below produces a new node that is assigned back to cs through the ref
                // parameter.
                CSharpSyntaxNode cs = CompilationUnit();                    //Инициализация дерева синтаксического анализа

                // The children of the root element are read: the Using entries and the Namespace.
                // Text content of the root is not an element and is skipped.
                foreach (XElement element in doc.Elements().Elements())     //Ищем центральные XML-узлы
                {
                    AddToCS(ref cs, element);                               //для определения блоков классов
                }

                // The final tree is built from the rebuilt compilation unit, so its text is the
                // normalized source of that unit.
                SyntaxTree tree = CSharpSyntaxTree.Create((CompilationUnitSyntax)cs);//Инициализируем синтаксическое дерево

                CSText = tree.ToString();                                       //Формируем текст синтаксического дерева
                // The three comment lines are prepended to the generated text here, not to the
                // syntax tree.
                CSText = "// This file may be autogenerated, do not place meaningful code here.\r\n" +
                         "// Use it only to define a list of nc-words (registers) that may appear\r\n" +
                         "// in blocks of the nc-file.\r\n" + CSText;                              //Добавляем комментарии для будущего CS-файла

                return true;
            }
            catch (IOException e)
            {
                if (e.Source != null)
                {
                    Console.WriteLine("IOException source: {0}", e.Source);
                }
                return false;
            }

        }
        /// <summary>
        /// Функция преобразования XML-файла в дерево объектов
        /// </summary>
        /// <param name="parent">Родительский узел, к которому добавляются новые дочерние узлы</param>
        /// <param name="Element">XML-узел, который преобразуем в вершину дерева</param>
        void AddToCS(ref CSharpSyntaxNode parent, XElement Element)
        {
            // NewParent stays null for grouping elements. TraversalChilds then sends their
            // children to parent itself; otherwise the children are applied to the node being
            // built.
            CSharpSyntaxNode NewParent = null;
            // Element names without a case, such as Arguments, Key, Left and Right, do nothing
            // here. Their content is read by the case that owns them.
            switch (Element.Name.LocalName)
            {
                //Обработка ссылок
                case "Using":
                    {
                        // The Using text is parsed back into a qualified name.
                        UsingDirectiveSyntax us = UsingDirective(ParseName(Element.Value));
                        // A cast to CompilationUnitSyntax is made here, so Using elements are
                        // expected only directly under the root.
                        parent = ((CompilationUnitSyntax)parent).AddUsings(us);
                        // Each change is followed by NormalizeWhitespace, which reformats the
                        // whole replaced node.
                        parent = parent.NormalizeWhitespace();
                        break;
                    }

                //Обработка пространства имен
                case "Namespace":
                    {
                        NewParent = NamespaceDeclaration(IdentifierName(Element.Attribute("Name").Value));
                        // The namespace's children, its classes, are built into the new namespace
                        // node before it is attached.
                        TraversalChilds(ref parent, ref NewParent, Element);

                        parent = ((CompilationUnitSyntax)parent).AddMembers((MemberDeclarationSyntax)NewParent);

                        parent = parent.NormalizeWhitespace();
                        break;
                    }

                //Обработка класса
                case "Class":
                    {
                        NewParent = ClassDeclaration(Element.Attribute("Name").Value);
                        TraversalChilds(ref parent, ref NewParent, Element);

                        // A class is attached by casting parent to a namespace declaration, so
                        // Class elements are expected directly inside Namespace.
                        parent = ((NamespaceDeclarationSyntax)parent).AddMembers((MemberDeclarationSyntax)NewParent);
                        parent = parent.NormalizeWhitespace();
                        break;
                    }

                //Обработка модификаторов
                case "Modifiers":
                    {
                        if (Element.HasElements)
                        {
                            foreach (XElement es in Element.Elements())
                            {
                                // Each Modifier value is read as the numeric SyntaxKind written by
                                // ParseCS and turned back into a token. A non-numeric value makes
                                // Convert.ToInt32 throw FormatException.
                                parent = ((MemberDeclarationSyntax)parent).AddModifiers(Token((SyntaxKind)Convert.ToInt32(es.Value)));
                            }
                        }
                        parent = parent.NormalizeWhitespace();
                        break;
                    }
                //Обработка наследования
                case "Inheritance":
                    {
                        if (Element.HasElements)
                        {
                            foreach (XElement es in Element.Elements())
                            {
                                // Base types are only added when the owner is a class; for any
                                // other node the entries are ignored.
                                if (parent is ClassDeclarationSyntax cl)
                                {
                                    parent = cl.AddBaseListTypes(SimpleBaseType(ParseTypeName(es.Value)));
                                }
                            }
                        }
                        parent = parent.NormalizeWhitespace();
                        break;
                    }
                //Обработка комментариев
                case "Description":
                    {
                        if (Element.HasElements)
                        {
                            foreach (XElement es in Element.Elements())
                            {
                                // Each Description child becomes one single-line doc comment. For
                                // example, a summary element with text T gives
                                // ///<summary>T</summary>.
                                SyntaxTriviaList NewCommentsList = ParseLeadingTrivia("///<" + es.Name + ">" + es.Value + "</" + es.Name + ">\r\n");
                                // Attributes such as the name of a param tag cannot go through the
                                // string built above, so they are added to the parsed XML element
                                // here.
                                if (es.Attributes().Count() > 0)
                                {
                                    SyntaxTrivia CsComments = NewCommentsList.FirstOrDefault(t => t.Kind() == SyntaxKind.SingleLineDocumentationCommentTrivia);
                                    if (CsComments.GetStructure() != null)
                                    {
                                        if (CsComments.GetStructure() is DocumentationCommentTriviaSyntax doc)
                                        {
                                            foreach (var cdoc in doc.Content)
                                            {
                                                if (cdoc is XmlElementSyntax xml)
                                                {
                                                    foreach (XAttribute attr in es.Attributes())
                                                    {
                                                        xml = xml.AddStartTagAttributes(XmlTextAttribute(attr.Name.ToString(), attr.Value));
                                                        // After each added attribute, the comment list is
                                                        // reparsed from the updated element text, so
                                                        // NewCommentsList carries every attribute added so
                                                        // far.
                                                        NewCommentsList = ParseLeadingTrivia("///" + xml.ToString() + ">\r\n");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The new comment goes in front of the last leading trivia of the
                                // node, so it sits just before the declaration. A field without
                                // modifiers starts with its parsed type, which has no leading
                                // trivia, so it first gets an elastic marker to insert before.
                                if (parent.GetLeadingTrivia().Count == 0)
                                {
                                    parent = parent.WithLeadingTrivia(ElasticMarker);
                                }
                                parent = parent.InsertTriviaBefore(parent.GetLeadingTrivia().Last(), NewCommentsList);
                            }
                        }
                        parent = parent.NormalizeWhitespace();
                        break;
                    }
                //Обработка тела класса или конструктора
                case "Body":
                    {
                        // Body is a grouping element. NewParent is null, so its children go
                        // straight into the enclosing class or constructor.
                        TraversalChilds(ref parent, ref NewParent, Element);
                        parent = parent.NormalizeWhitespace();
                        break;
                    }
                //Обработка членов класса
                case "Field":
                    {
                        // The Type attribute must exist. It is the type text written by ParseCS,
                        // which may be predefined or generic.
                        string Type = Element.Attribute("Type").Value;

                        // The type text is reparsed into a type syntax, and the field starts
                        // without variables.
                        NewParent = FieldDeclaration(
                                    VariableDeclaration(
                                        SimpleBaseType(ParseTypeName(Type)).Type
                                    )
                          );

                        VariableDeclaratorSyntax VariableName = VariableDeclarator(Element.Attribute("Name").Value);
                        // The single declarator is added from the Name attribute.
                        NewParent = ((FieldDeclarationSyntax)NewParent).AddDeclarationVariables(VariableName);

                        VariableDeclaratorSyntax NewVariable = ((FieldDeclarationSyntax)NewParent).Declaration.Variables.First();

                        // Every field whose Type is not NCBlock gets an initializer new Type(...),
                        // whether or not the source field had one. Without an Arguments element
                        // the argument list is empty, giving new Type().
                        if (Type != "NCBlock")
                        {

                            ArgumentListSyntax ArgList = GetArgumentList(Element);

                            // The created type is built as an identifier from the same Type text
                            // used for the declaration.
                            EqualsValueClauseSyntax EqualValue = EqualsValueClause(
                                                                    ObjectCreationExpression(
                                                                        IdentifierName(Element.Attribute("Type").Value),
                                                                        ArgList, null)
                                                                 );

                            VariableDeclaratorSyntax NewVariableWithInit = NewVariable.WithInitializer(EqualValue);
                            // The declarator is replaced by one carrying the initializer. Nodes
                            // are immutable, so the result has to be assigned back.
                            NewParent = NewParent.ReplaceNode(((FieldDeclarationSyntax)NewParent).Declaration.Variables.First(), NewVariableWithInit);

                            // The remaining children, such as Modifiers and Description, are
                            // applied to the field. Its Arguments element has no case of its own
                            // here and has no further effect.
                            TraversalChilds(ref parent, ref NewParent, Element);
                        }
                        else//Если поле имеет тип NCBlock - обрабатываем поле отдельно
                        {
                            TraversalChilds(ref parent, ref NewParent, Element);
                        }


                        // A field is attached by casting parent to a class. This works because the
                        // Body element passes its children straight to the class.
                        parent = ((ClassDeclarationSyntax)parent).AddMembers((MemberDeclarationSyntax)NewParent);
                        parent = parent.NormalizeWhitespace();

                        break;
                    }
                case "Constructor":
                    {
                        // Every rebuilt constructor gets a block body, even when the XML has no
                        // Body. Without a Key it gets no initializer.
                        NewParent = ConstructorDeclaration(Element.Attribute("Name").Value).WithBody(Block());

                        if (Element.Element("Key") != null)
                        {
                            // The Key text (this or base) picks the initializer, and its
                            // arguments are the ones stored beside the Key.
                            ConstructorInitializerSyntax ConstructorInit = ConstructorInitializer(
                                                                                Element.Element("Key").Value == "this" ? SyntaxKind.ThisConstructorInitializer : SyntaxKind.BaseConstructorInitializer,
                                                                                GetArgumentList(Element));
                            NewParent = ((ConstructorDeclarationSyntax)NewParent).WithInitializer(ConstructorInit);
                        }

                        // Modifiers and the Body statements are applied to the constructor. The
                        // Arguments and Key children were already used above.
                        TraversalChilds(ref parent, ref NewParent, Element);

                        parent = ((ClassDeclarationSyntax)parent).AddMembers((MemberDeclarationSyntax)NewParent);
                        parent = parent.NormalizeWhitespace();

                        break;
                    }
                //Обработка присвоения
                case "Assignment":
                    {
                        // The Left text becomes the assigned identifier.
                        IdentifierNameSyntax leftExpr = IdentifierName(Element.Element("Left").Value);
                        // The Right element must carry a Type attribute, so only assignments of a
                        // new object can be rebuilt.
                        IdentifierNameSyntax IdRightExpr = IdentifierName(Element.Element("Right").Attribute("Type").Value);

                        // This assignment with an empty argument list is only a measuring step.
                        // Its end column gives the indent for the real arguments.
                        ObjectCreationExpressionSyntax NewObjectExpr = ObjectCreationExpression(
                                                                           IdRightExpr,
                                                                           ArgumentList(),
                                                                           null
                                                                        );

                        AssignmentExpressionSyntax NewAssignment = AssignmentExpression(
                                                                       SyntaxKind.SimpleAssignmentExpression,
                                                                       leftExpr,
                                                                       NewObjectExpr
                                                                   );

                        // The end column is passed as IndStart. If it is 20, for example, each
                        // argument starts on a new line followed by 20 spaces.
                        ArgumentListSyntax ArgList = GetArgumentList(Element.Element("Right"), NewAssignment.GetLocation().GetLineSpan().EndLinePosition.Character);


                        ObjectCreationExpressionSyntax rightExpr = ObjectCreationExpression(IdRightExpr, ArgList, null);

                        // The provisional right side is swapped for the one carrying the real
                        // arguments.
                        NewAssignment = NewAssignment.ReplaceNode(NewAssignment.Right, rightExpr);

                        // The statement is appended to the constructor body, so a parent that is
                        // not a constructor fails on this cast.
                        parent = ((ConstructorDeclarationSyntax)parent).AddBodyStatements(ExpressionStatement(NewAssignment));

                        break;
                    }
                //Обработка вызова
                case "Invocation":
                    {
                        ArgumentListSyntax ArgList = GetArgumentList(Element);

                        // The name is parsed as an expression, so dotted text such as a.b is also
                        // accepted as the callee.
                        NewParent = ExpressionStatement(InvocationExpression(
                                                                ParseExpression(Element.Attribute("Name").Value),
                                                                ArgList
                                                        ));

                        // Calls are appended to the constructor body in the order the elements
                        // appear.
                        parent = ((ConstructorDeclarationSyntax)parent).AddBodyStatements((ExpressionStatementSyntax)NewParent);
                        parent = parent.NormalizeWhitespace();
                        break;
                    }
            }

        }
        /// <summary>
        /// Функция выделения аргументов конструктора из XML-представления
        /// </summary>
        /// <param name="Element">Узед, откуда надо выделить все аргументы</param>
        /// <param name="IndStart">Индекс символа начала нового конструктора в коде</param>
        /// <returns>
        /// Список аргументов конструктора
        /// </returns>
        ArgumentListSyntax GetArgumentList(XElement Element, int IndStart = -1)
        {
            // With the default IndStart of -1 the prefix stays empty and arguments are printed
            // inline. Otherwise it is a newline followed by IndStart spaces.
            StringBuilder Indent = new StringBuilder();
            if (IndStart > -1)
            {
                Indent.Append("\n");

                for (int i = 0; i < IndStart; i++)
                {
                    Indent.Append(" ");
                }
            }

            // The list starts empty, so an element without Arguments yields ().
            ArgumentListSyntax ArgList = ArgumentList();

            if (Element.Element("Arguments") != null)
            {
                foreach (XElement arg in Element.Element("Arguments").Elements())
                {
                    // An object creation keeps its arguments in its own Arguments element, so it
                    // is rebuilt as new Type(...) from them.
                    if (arg.Attribute("Keyword") != null)
                    {
                        // The nested object creation is rebuilt recursively without indentation,
                        // normalized, and inserted as raw text wrapped in an identifier node.
                        ArgList = ArgList.AddArguments(Argument(IdentifierName(Indent + ObjectCreationExpression(IdentifierName(arg.Attribute("Type").Value), GetArgumentList(arg), null).NormalizeWhitespace().ToString())));
                    }
                    // The comparison is case-insensitive, so both string and String are requoted.
                    // Every other type, or no Type at all, is emitted as written in the XML.
                    else if (arg.Attribute("Type")?.Value.ToLower() == "string")
                    {

                        // String arguments were stored without quotes, so quotes are added back:
                        // the value X1 with Type string becomes "X1".
                        ArgList = ArgList.AddArguments(Argument(IdentifierName(Indent + "\"" + arg.Value + "\"")));
                    }
                    else
                    {
                        // Other values are inserted verbatim as identifier text, so numbers, names
                        // and stored expressions print exactly as written in the XML.
                        ArgList = ArgList.AddArguments(Argument(IdentifierName(Indent + arg.Value)));
                    }
                }
            }

            return ArgList;
        }

        /// <summary>
        /// Функция перебора вложенных узлов при анализе XML-файла
        /// </summary>
        /// <param name="parent">Родительский узел</param>
        /// <param name="NewParent">Рождаемй в данный момент узел</param>
        /// <param name="Element">XML-узел, чьи дочерние элементы надо перебрать</param>
        void TraversalChilds(ref CSharpSyntaxNode parent, ref CSharpSyntaxNode NewParent, XElement Element)
        {
            // Children are processed in document order, and each one may replace the node through
            // the ref argument.
            foreach (var c in Element.Elements())
            {
                // A non-null NewParent means the children belong to the node under construction;
                // otherwise they modify parent directly, as for Body.
                if (NewParent != null)
                {
                    AddToCS(ref NewParent, c);
                }
                else
                {
                    AddToCS(ref parent, c);
                }
            }
        }

        /// <summary>
        /// Функция сохранения в CS-файл
        /// </summary>
        /// <param name="csFileName">Полный адрес CS-файла для сохранения</param>
        public void SaveToCS(string csFileName)
        {
            // Nothing is written before a successful ParseXML or when the target name is an empty
            // string.
            if ((CSText != null) && (csFileName != ""))
            {
                File.WriteAllText(csFileName, CSText);
            }
        }
    }
}
